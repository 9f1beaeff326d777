/*
 * Runs the character and bike selection screen. It keeps one 3D preview of the highlighted item on
 * screen, and lets the player equip owned items or buy locked ones with coins. Show copies the
 * saved choices from PlayerData and GameData into the prev* fields and builds the character
 * preview. The tab, item and outfit handlers then rebuild the preview through MakeCharacter or
 * MakeBike, which also treat a second press on the same item as an equip. EquipOnPress writes the
 * choice back and refreshes the tick sprites and the text. Update picks the idle animation each
 * frame from the bikesSelected flag and the bikeOrCharacter instance.
 */
using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// Menu panel built on IMenu. Show and OnBackButtonPressed override base members. Every other
/// handler is private and reached through the tk2d events that Start subscribes.
/// </summary>
public class MenuCharacterSelect : IMenu
{
	/// <summary>
	/// Set and cleared by AnimatedHide. The coin, gem and back handlers check it so that a second
	/// hide cannot start while one is in progress.
	/// </summary>
	private bool m_Animating = false;
	private const float numCharacters = 6;
	private const float numBikes = 6;
	public bool fromGame;
	
	public tk2dUIScrollableArea ScrollAreaBike, ScrollAreaCharacter;
	public tk2dUIItem ScrollLeft;
	public tk2dUIItem ScrollRight;
	public tk2dUIItem BackButton;

	public tk2dUIItem EquipButton, FacebookButton;
	public tk2dUIItem Gems, Coins;
	
	public tk2dUIItem BikeBoy;
	public tk2dUIItem BikeGirl;
	public tk2dUIItem BikeTrendy;
	public tk2dUIItem BikeEric;
	public tk2dUIItem BikeDarevil;
	public tk2dUIItem BikeCheetah;
	public tk2dUIItem BikeNinja;
	public tk2dUIItem BikeRobot;
	
	public tk2dUIItem Boy;
	public tk2dUIItem Girl;
	public tk2dUIItem Ninja;
	public tk2dUIItem Trendy;
	public tk2dUIItem Eric;
	public tk2dUIItem Cheetah;
	public tk2dUIItem Daredevil;
	public tk2dUIItem Robot;
	
	public tk2dUIItem Bikes;
	public tk2dUIItem Characters;

	public BMXCharaceBikeManager CharacterBikeManager;
	
	// Outfit Buttons
	public tk2dUIToggleButton Outfits1;
	public tk2dUIToggleButton Outfits2;
	public tk2dUIToggleButton Outfits3;
	public tk2dUIToggleButton Outfits4;
	public tk2dUIToggleButton Outfits5;
	public tk2dUIToggleButton Outfits6;

	public tk2dSprite BoySprite;
	public tk2dSprite GirlSprite;
	public tk2dSprite TrendySprite;
	public tk2dSprite EricSprite;
	public tk2dSprite DaredevilSprite;
	public tk2dSprite CheetahSprite;
	public tk2dSprite NinjaSprite;
	public tk2dSprite RobotSprite;

	/// <summary>
	/// Resting scale for every thumbnail. ScaleUpSprite is applied only to the thumbnail that
	/// matches the current prev selection.
	/// </summary>
	private Vector3 InitSpriteScale = new Vector3(0.37f,0.37f,0.37f);
	private Vector3 ScaleUpSprite = new Vector3(0.5f,0.5f,0.5f);

	public tk2dSprite BoyBikeSprite;
	public tk2dSprite GirlBikeSprite;
	public tk2dSprite TrendyBikeSprite;
	public tk2dSprite EricBikeSprite;
	public tk2dSprite DaredevilBikeSprite;
	public tk2dSprite CheetahBikeSprite;
	public tk2dSprite NinjaBikeSprite;
	public tk2dSprite RobotBikeSprite;

	public tk2dSprite BoyTick;
	public tk2dSprite GirlTick;
	public tk2dSprite TrendyTick;
	public tk2dSprite EricTick;
	public tk2dSprite CheetahTick;
	public tk2dSprite NinjaTick;
	public tk2dSprite RobotTick;

	public tk2dSprite BoyTickGrey;
	public tk2dSprite GirlTickGrey;
	public tk2dSprite TrendyTickGrey;
	public tk2dSprite EricTickGrey;
	public tk2dSprite CheetahTickGrey;
	public tk2dSprite NinjaTickGrey;
	public tk2dSprite RobotTickGrey;

	public tk2dSprite BoyBikeTick;
	public tk2dSprite GirlBikeTick;
	public tk2dSprite TrendyBikeTick;
	public tk2dSprite EricBikeTick;
	public tk2dSprite NinjaBikeTick;
	public tk2dSprite CheetahBikeTick;
	public tk2dSprite RobotBikeTick;

	public tk2dSprite BoyBikeTickGrey;
	public tk2dSprite GirlBikeTickGrey;
	public tk2dSprite TrendyBikeTickGrey;
	public tk2dSprite EricBikeTickGrey;
	public tk2dSprite NinjaBikeTickGrey;
	public tk2dSprite CheetahBikeTickGrey;
	public tk2dSprite RobotBikeTickGrey;

	public GameObject BikeScroll;
	public GameObject CharacterScroll;
	
	public GameObject CharacterBikeHolder;
	
	GameObject CharacterMesh;
	GameObject BikeMesh;


	// Costume selection

	public GameObject EquipObject;
	public GameObject EquippedObject;
	public GameObject BuyObject;

	public tk2dTextMesh MenuTitle;
	public tk2dTextMesh SelectedName;
	public tk2dTextMesh PriceOrEquipped;
	public tk2dTextMesh PriceOrEquipped2;
	public tk2dTextMesh CoinsText;
	public tk2dTextMesh GemsText;
	
	/// <summary>
	/// Tells which tab is active. It decides whether the outfit toggles, the scroll buttons,
	/// EquipOnPress and Update act on the bike or the character.
	/// </summary>
	private bool bikesSelected;

	/// <summary>
	/// Each prev field is -1 until Show copies in the saved value. Callers turn a negative value
	/// into 0. Besides recording the item on show, MakeCharacter and MakeBike compare against these
	/// fields to spot a repeated press.
	/// </summary>
	private int prevCharSelected = -1;
	private int prevBikeSelected = -1;
	private int prevGliderSelected = -1;
	private int prevCharacterCostumeSelected = -1;
	private int prevBikeCostumeSelected = -1;
	private int prevGliderCostumeSelected = -1;

	/// <summary>
	/// The single live preview instance. Every rebuild and every exit destroys it first, so no more
	/// than one exists at a time.
	/// </summary>
	private GameObject bikeOrCharacter = null;
	
	/// <summary>
	/// Wires all button events once, for the life of the component.
	/// </summary>
	void Start()
	{
		Gems.OnClick += GemButtonOnClick;
		Coins.OnClick += CoinButtonOnClick;
		BackButton.OnClick += BackButtonOnClick;
		Characters.OnClick += CharactersOnClick;
		Bikes.OnClick += BikesOnClick;
		ScrollLeft.OnClick += ScrollLeftOnClick;
		ScrollRight.OnClick += ScrollRightOnClick;

		Outfits1.OnToggle += Outfits1_OnToggle;
		
		Boy.OnClick += BoyOnPress;
		Girl.OnClick += GirlOnPress;
		Trendy.OnClick += TrendyOnPress;
		Eric.OnClick += EricOnPress;
		Cheetah.OnClick += CheetahOnPress;
		Robot.OnClick += RobotOnPress;
		Ninja.OnClick += NinjaOnPress;		
		Daredevil.OnClick += DaredevilOnPress;
		
		BikeBoy.OnClick += BikeBoyOnPress;
		BikeGirl.OnClick += BikeGirlOnPress;
		BikeTrendy.OnClick += BikeTrendyOnPress;
		BikeEric.OnClick += BikeEricOnPress;
		BikeNinja.OnClick += BikeNinjaOnPress;
		BikeDarevil.OnClick += BikeDaredevilOnPress;
		BikeCheetah.OnClick += BikeCheetahOnPress;
		BikeRobot.OnClick += BikeRobotOnPress;

		EquipButton.OnClick += EquipButtonPress;
		FacebookButton.OnClick += FacebookButtonPress;

		// The reward is granted from this event, when login completes, and not when the login
		// button is pressed.
		AVSharedScripts.AVFacebook.Instance.OnLoggedIn += FacebookLogin;
	}

	/// <summary>
	/// Grey ticks mark ownership (unlocked), apart from the coloured ticks that mark the equipped
	/// item. Character IDs: boy 0, Eric 1, trendy 2, girl 3, ninja 4, daredevil 5, cheetah 6, robot
	/// 7.
	/// </summary>
	void CheckCharacterIfOwned()
	{
		if(CharacterData.GetDataForID(6).IsUnlocked)
			CheetahTickGrey.gameObject.SetActive(true);
		else
			CheetahTickGrey.gameObject.SetActive(false);

		if(CharacterData.GetDataForID(0).IsUnlocked)
			BoyTickGrey.gameObject.SetActive(true);
		else
			BoyTickGrey.gameObject.SetActive(false);

		if(CharacterData.GetDataForID(3).IsUnlocked)
			GirlTickGrey.gameObject.SetActive(true);
		else
			GirlTickGrey.gameObject.SetActive(false);

		if(CharacterData.GetDataForID(2).IsUnlocked)
			TrendyTickGrey.gameObject.SetActive(true);
		else
			TrendyTickGrey.gameObject.SetActive(false);

		if(CharacterData.GetDataForID(1).IsUnlocked)
			EricTickGrey.gameObject.SetActive(true);
		else
			EricTickGrey.gameObject.SetActive(false);

		if(CharacterData.GetDataForID(4).IsUnlocked)
			NinjaTickGrey.gameObject.SetActive(true);
		else
			NinjaTickGrey.gameObject.SetActive(false);

		if(CharacterData.GetDataForID(7).IsUnlocked)
			RobotTickGrey.gameObject.SetActive(true);
		else
			RobotTickGrey.gameObject.SetActive(false);
	}

	/// <summary>
	/// Bike IDs follow a different order from character IDs: boy 0, Eric 1, girl 2, ninja 3,
	/// cheetah 4, daredevil 5, trendy 6, robot 7. For example, the girl is 3 as a character but 2
	/// as a bike.
	/// </summary>
	void CheckBikeIfOwned()
	{
		if(BikeData.GetDataForID(4).IsUnlocked)
			CheetahBikeTickGrey.gameObject.SetActive(true);
		else
			CheetahBikeTickGrey.gameObject.SetActive(false);

		if(BikeData.GetDataForID(7).IsUnlocked)
			RobotBikeTickGrey.gameObject.SetActive(true);
		else
			RobotBikeTickGrey.gameObject.SetActive(false);

		if(BikeData.GetDataForID(0).IsUnlocked)
			BoyBikeTickGrey.gameObject.SetActive(true);
		else
			BoyBikeTickGrey.gameObject.SetActive(false);

		if(BikeData.GetDataForID(2).IsUnlocked)
			GirlBikeTickGrey.gameObject.SetActive(true);
		else
			GirlBikeTickGrey.gameObject.SetActive(false);

		if(BikeData.GetDataForID(6).IsUnlocked)
			TrendyBikeTickGrey.gameObject.SetActive(true);
		else
			TrendyBikeTickGrey.gameObject.SetActive(false);

		if(BikeData.GetDataForID(1).IsUnlocked)
			EricBikeTickGrey.gameObject.SetActive(true);
		else
			EricBikeTickGrey.gameObject.SetActive(false);

		if(BikeData.GetDataForID(3).IsUnlocked)
			NinjaBikeTickGrey.gameObject.SetActive(true);
		else
			NinjaBikeTickGrey.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Resets all eight thumbnails, then enlarges the one whose ID equals prevCharSelected. An ID
	/// outside 0..7 leaves every thumbnail at resting scale.
	/// </summary>
	void ScaleUpSelectedChar()
	{
		BoySprite.scale = InitSpriteScale;
		GirlSprite.scale = InitSpriteScale;
		NinjaSprite.scale = InitSpriteScale;
		CheetahSprite.scale = InitSpriteScale;
		RobotSprite.scale = InitSpriteScale;
		EricSprite.scale = InitSpriteScale;
		TrendySprite.scale = InitSpriteScale;
		DaredevilSprite.scale = InitSpriteScale;
		
		switch(prevCharSelected)
		{
		case 0:
			BoySprite.scale = ScaleUpSprite;
			break;
		case 3:
			GirlSprite.scale = ScaleUpSprite;
			break;
	
		case 4:
			NinjaSprite.scale = ScaleUpSprite;
			break;

		case 6:
			CheetahSprite.scale = ScaleUpSprite;
			break;

		case 7:
			RobotSprite.scale = ScaleUpSprite;
			break;

		case 1:
			EricSprite.scale = ScaleUpSprite;
			break;
		case 2:
			TrendySprite.scale = ScaleUpSprite;
			break;
		case 5:
			DaredevilSprite.scale = ScaleUpSprite;
			break;
		}
	}

	/// <summary>
	/// Same scheme as ScaleUpSelectedChar, but it uses the bike ID mapping and prevBikeSelected.
	/// </summary>
	void ScaleUpSelectedBike()
	{
		BoyBikeSprite.scale = InitSpriteScale;
		GirlBikeSprite.scale = InitSpriteScale;
		NinjaBikeSprite.scale = InitSpriteScale;
		CheetahBikeSprite.scale = InitSpriteScale;
		RobotBikeSprite.scale = InitSpriteScale;
		EricBikeSprite.scale = InitSpriteScale;
		TrendyBikeSprite.scale = InitSpriteScale;
		DaredevilBikeSprite.scale = InitSpriteScale;

		switch(prevBikeSelected)
		{
		case 0: 
			BoyBikeSprite.scale = ScaleUpSprite;
			break;
		case 2:
			GirlBikeSprite.scale = ScaleUpSprite;
			break;

		case 3:
			NinjaBikeSprite.scale = ScaleUpSprite;
			break;

		case 4:
			CheetahBikeSprite.scale = ScaleUpSprite;
			break;

		case 7:
			RobotBikeSprite.scale = ScaleUpSprite;
			break;

		case 1:
			EricBikeSprite.scale = ScaleUpSprite;
			break;
		case 6:
			TrendyBikeSprite.scale = ScaleUpSprite;
			break;
		case 5:
			DaredevilBikeSprite.scale = ScaleUpSprite;
			break;
		}
	}

	/// <summary>
	/// Shows exactly one of the Equipped, Equip or Buy panels for the item. IsEquipped is checked
	/// before IsUnlocked, so an equipped item never shows Equip.
	/// </summary>
	void SetEquipText(int id, bool FromCharacter)
	{
		EquipButton.gameObject.SetActive(true);
		FacebookButton.gameObject.SetActive(false);

		if(FromCharacter)
		{
			SelectedName.text = CharacterData.GetDataForID(id).Name;
			if(CharacterData.GetDataForID(id).IsEquipped)
			{
				EquipObject.SetActive(false);
				EquippedObject.SetActive(true);
				BuyObject.SetActive(false);
			}
			else if(CharacterData.GetDataForID(id).IsUnlocked)
			{
				EquipObject.SetActive(true);
				EquippedObject.SetActive(false);
				BuyObject.SetActive(false);
			}
			else
			{
				bool IsSignedInToFacebook = true;

				// The local flag is always true, so any locked item with ID 7 shows the login
				// button in place of a price.
				if(id == 7 && IsSignedInToFacebook)
				{
					EquipButton.gameObject.SetActive(false);
					FacebookButton.gameObject.SetActive(true);
				}
				else
				{
					EquipButton.gameObject.SetActive(true);
					FacebookButton.gameObject.SetActive(false);
				
					// "N0" formats with group separators and no decimals, for example 12000
					// becomes "12,000".
					PriceOrEquipped.text = CharacterData.GetDataForID(id).Price.ToString("N0");
					EquipObject.SetActive(false);
					EquippedObject.SetActive(false);
					BuyObject.SetActive(true);
				}
			}
		}
		else
		{
			SelectedName.text = BikeData.GetDataForID(id).Name;

			if(BikeData.GetDataForID(id).IsEquipped)
			{
				EquipObject.SetActive(false);
				EquippedObject.SetActive(true);
				BuyObject.SetActive(false);
			}
			else if(BikeData.GetDataForID(id).IsUnlocked)
			{
				EquipObject.SetActive(true);
				EquippedObject.SetActive(false);
				BuyObject.SetActive(false);
			}
			else
			{
				bool IsSignedInToFacebook = true;
				
				if(id == 7 && IsSignedInToFacebook)
				{
					EquipButton.gameObject.SetActive(false);
					FacebookButton.gameObject.SetActive(true);
				}
				else
				{
					PriceOrEquipped.text = BikeData.GetDataForID(id).Price.ToString("N0");
					EquipObject.SetActive(false);
					EquippedObject.SetActive(false);
					BuyObject.SetActive(true);
				}

			}
		}

		// When the item is owned, PriceOrEquipped is not set above, so the second text mesh copies
		// whatever text the first holds from an earlier call.
		PriceOrEquipped2.text = PriceOrEquipped.text;
	}
	
	/// <summary>
	/// Rebuilds the character preview for an ID and costume, and first refreshes the equip panel
	/// through SetEquipText.
	/// </summary>
	void MakeCharacter(int  id, int costume)
	{
		SetEquipText(id, true);
		
		// Destroy the old one;
		if(bikeOrCharacter!=null)
		{
			Destroy(bikeOrCharacter);
			bikeOrCharacter = null;
		}

		// A first press on a new ID or costume only previews it. Pressing the same item again
		// calls EquipOnPress(true), which equips an owned item but never buys. Example: tap girl
		// and prevCharSelected becomes 3; tap girl again and she is equipped.
		if(id != prevCharSelected || costume != prevCharacterCostumeSelected) // != so we don't keep loading the new one
		{
            CharacterBikeManager.ClearCharacters();
			prevCharSelected = id;
			ScaleUpSelectedChar();
			prevCharacterCostumeSelected = costume;
		}
        else if (id == prevCharSelected && costume == prevCharacterCostumeSelected)
        {
            EquipOnPress(true);
        }
        
		// Loads the asset on demand when it is not loaded yet. Both branches then instantiate the
		// same ObjectData.
		if (CharacterBikeManager.GetCharacter(id, costume).IsLoaded())
        {
			bikeOrCharacter = (GameObject)Instantiate(CharacterBikeManager.GetCharacter(id, costume).ObjectData);
		}
		else
        {
            CharacterBikeManager.GetCharacter(id, costume).Load();
			bikeOrCharacter = (GameObject)Instantiate(CharacterBikeManager.GetCharacter(id, costume).ObjectData);
		}
		
		// Instantiate without a parent creates a root object, so localPosition equals world
		// position here. The instance sits at the holder's world position offset by (-0.3, -0.3,
		// -1).
		bikeOrCharacter.transform.localPosition = CharacterBikeHolder.transform.position + new Vector3(-0.3f,-0.3f,-1);
		bikeOrCharacter.transform.localRotation = Quaternion.identity;
		// Only the character preview gets this 180 degree Y turn. MakeBike leaves the bike at
		// identity rotation.
		bikeOrCharacter.transform.Rotate(new Vector3(0,180,0));
		bikeOrCharacter.animation.Play("IdleStart");
		// Makes Update play plain "Idle" once IdleStart ends, instead of rolling for a random
		// action.
		justStartedIdle = true;
		// MoveToLayer recurses, so every child mesh also ends up on layer 9.
		MoveToLayer(bikeOrCharacter.transform, 9);
	}

	/// <summary>
	/// Hides every coloured bike tick, then shows the one for the ID. ID 5 matches a case that
	/// shows nothing, because no tick field is declared for it.
	/// </summary>
	void DeactivateBikeTicks(int id)
	{
		CheetahBikeTick.gameObject.SetActive(false);
		RobotBikeTick.gameObject.SetActive(false);
		
		BoyBikeTick.gameObject.SetActive(false);
		GirlBikeTick.gameObject.SetActive(false);
		TrendyBikeTick.gameObject.SetActive(false);
		EricBikeTick.gameObject.SetActive(false);
		NinjaBikeTick.gameObject.SetActive(false);
		
		switch(id)
		{
		case 0: 
			BoyBikeTick.gameObject.SetActive(true);
			break;
		case 2:
			GirlBikeTick.gameObject.SetActive(true);
			break;
		case 3:
			NinjaBikeTick.gameObject.SetActive(true);
			break;
		case 4:
			CheetahBikeTick.gameObject.SetActive(true);
			break;
		case 1:
			EricBikeTick.gameObject.SetActive(true);
			break;
		case 6:
			TrendyBikeTick.gameObject.SetActive(true);
			break;
		case 5:
			break;
		case 7:
			RobotBikeTick.gameObject.SetActive(true);
			break;
		}
	}

	/// <summary>
	/// Character version of DeactivateBikeTicks, using the character ID mapping. ID 5 again shows
	/// no tick.
	/// </summary>
	void DeactivateCharacterTicks(int id)
	{
		CheetahTick.gameObject.SetActive(false);
		RobotTick.gameObject.SetActive(false);
		
		BoyTick.gameObject.SetActive(false);
		GirlTick.gameObject.SetActive(false);
		TrendyTick.gameObject.SetActive(false);
		EricTick.gameObject.SetActive(false);
		NinjaTick.gameObject.SetActive(false);
		
		switch(id)
		{
		case 0: 
			BoyTick.gameObject.SetActive(true);
			break;
		case 3:
			GirlTick.gameObject.SetActive(true);
			break;
		case 4:
			NinjaTick.gameObject.SetActive(true);
			break;
		case 6:
			CheetahTick.gameObject.SetActive(true);
			break;
		case 1:
			EricTick.gameObject.SetActive(true);
			break;
		case 2:
			TrendyTick.gameObject.SetActive(true);
			break;
		case 5:
			break;
		case 7:
			RobotTick.gameObject.SetActive(true);
			break;
		}
	}
	
	/// <summary>
	/// Bike counterpart of MakeCharacter, with the same repeat-press-equips rule and the same
	/// one-instance rule.
	/// </summary>
	void MakeBike(int id, int costume)
	{
		SetEquipText(id, false);
		
		// Destroy the old one;
		if(bikeOrCharacter!=null)
		{
			Destroy(bikeOrCharacter);
			bikeOrCharacter = null;
		}

		if(id != prevBikeSelected || costume != prevBikeCostumeSelected) // != so we don't keep loading the new one
		{
            CharacterBikeManager.ClearBikes();
			prevBikeSelected = id;
			ScaleUpSelectedBike();
			prevBikeCostumeSelected = costume;
		}
        else if (id == prevBikeSelected && costume == prevBikeCostumeSelected)
        {
            EquipOnPress(true);
        }

		SelectedName.text = BikeData.GetDataForID(id).Name;
		
		// Each case sets prevGliderSelected to the bike ID itself, so for IDs 0..7 the glider
		// follows the bike. Any other ID leaves the glider unchanged.
		switch(id)
		{
		case 0: 
			// Boy
			prevGliderSelected = 0; 
			break;
		case 2:
			// Girl
			prevGliderSelected = 2; 
			break;
		case 3:
			// Ninja
			prevGliderSelected = 3; 
			break;
		case 4:
			// Cheetah
			prevGliderSelected = 4; 
			break;
		case 1:
			prevGliderSelected = 1; 
			break;
		case 6:
			// Trendy
			prevGliderSelected = 6; 
			break;
		case 5:
			prevGliderSelected = 5; 
			break;
		case 7:
			// Robot
			prevGliderSelected = 7; 
			break;
		}

		if (CharacterBikeManager.GetBike(id, costume).IsLoaded())
        {
			bikeOrCharacter = (GameObject)Instantiate(CharacterBikeManager.GetBike(id, costume).ObjectData);
		} 
		else
        {
            CharacterBikeManager.GetBike(id, costume).Load();
			bikeOrCharacter = (GameObject)Instantiate(CharacterBikeManager.GetBike(id, costume).ObjectData);
		}

		// Bikes use a smaller offset, (0, -0.16, -1), and set no justStartedIdle, because Update's
		// bike branch only loops one animation.
		bikeOrCharacter.transform.localPosition = CharacterBikeHolder.transform.position + new Vector3(0.0f,-0.16f,-1);
		bikeOrCharacter.transform.localRotation = Quaternion.identity;
		bikeOrCharacter.animation.Play("IdleStart");

		MoveToLayer(bikeOrCharacter.transform, 9);
	}
	
	/// <summary>
	/// Depth-first walk over the Transform hierarchy, setting the layer on each node.
	/// </summary>
	void MoveToLayer(Transform root, int layer)
	{
		root.gameObject.layer = layer;
		foreach(Transform child in root)
			MoveToLayer(child, layer);
	}
	

	
	/// <summary>
	/// Switches to the bike tab. It previews the last previewed bike (0 if none) if that bike is
	/// unlocked, and otherwise the saved PlayerData.BikeSelected. If the bike and costume already
	/// match the prev fields, MakeBike treats this as a repeat press and re-equips the bike if it
	/// is owned.
	/// </summary>
	void BikesOnClick()
	{
		MenuTitle.text = "Select your bike";
		
		BikeScroll.SetActive(true);
		CharacterScroll.SetActive(false);
		
		bikesSelected = true;
		
		int temp = prevBikeSelected >=0 ? prevBikeSelected : 0;

		if(BikeData.GetDataForID(temp).IsUnlocked)
			MakeBike(prevBikeSelected >= 0 ? prevBikeSelected : 0, prevBikeCostumeSelected >= 0 ? prevBikeCostumeSelected : 0);
		else
			MakeBike(PlayerData.BikeSelected, prevBikeCostumeSelected >= 0 ? prevBikeCostumeSelected : 0);

		// Outfit 1 shows as on when the costume is 0 or still unset (-1).
		Outfits1.SetOn(prevBikeCostumeSelected <= 0);
	}
	
	/// <summary>
	/// Character tab counterpart of BikesOnClick, using the same fallback rules.
	/// </summary>
	void CharactersOnClick()
	{
		MenuTitle.text = "Select your character";
		
		BikeScroll.SetActive(false);
		CharacterScroll.SetActive(true);
		
		bikesSelected = false;
		
		int temp = prevCharSelected >=0 ? prevCharSelected : 0;

		if(CharacterData.GetDataForID(temp).IsUnlocked)
			MakeCharacter(prevCharSelected >= 0 ? prevCharSelected : 0, prevCharacterCostumeSelected >= 0 ? prevCharacterCostumeSelected : 0);
		else
			MakeCharacter(PlayerData.CharacterSelected, prevCharacterCostumeSelected >= 0 ? prevCharacterCostumeSelected : 0);

		Outfits1.SetOn(prevCharacterCostumeSelected <= 0);
	}
	
	/// <summary>
	/// Forces the toggle back on and rebuilds the current tab's item with costume 0. The other
	/// outfit handlers follow this pattern with costumes 1 to 5.
	/// </summary>
	void Outfits1_OnToggle (tk2dUIToggleButton obj)
	{
		Outfits1.SetOn(true);
		if(bikesSelected)
			MakeBike(prevBikeSelected >=0 ? prevBikeSelected : 0, 0);
		else
			MakeCharacter(prevCharSelected >=0 ? prevCharSelected : 0, 0);
	}
	
	void Outfits2_OnToggle (tk2dUIToggleButton obj)
	{
		Outfits1.SetOn(false);
		if(bikesSelected)
			MakeBike(prevBikeSelected >=0 ? prevBikeSelected : 0, 1);
		else
			MakeCharacter(prevCharSelected >=0 ? prevCharSelected : 0, 1);
	}
	
	void Outfits3_OnToggle (tk2dUIToggleButton obj)
	{
		Outfits1.SetOn(false);
		if(bikesSelected)
			MakeBike(prevBikeSelected >=0 ? prevBikeSelected : 0, 2);
		else
			MakeCharacter(prevCharSelected >=0 ? prevCharSelected : 0, 2);
	}
	void Outfits4_OnToggle (tk2dUIToggleButton obj)
	{
		Outfits1.SetOn(false);
		if(bikesSelected)
			MakeBike(prevBikeSelected >=0 ? prevBikeSelected : 0, 3);
		else
			MakeCharacter(prevCharSelected >=0 ? prevCharSelected : 0, 3);
	}
	void Outfits5_OnToggle (tk2dUIToggleButton obj)
	{
		Outfits1.SetOn(false);
		if(bikesSelected)
			MakeBike(prevBikeSelected >=0 ? prevBikeSelected : 0, 4);
		else
			MakeCharacter(prevCharSelected >=0 ? prevCharSelected : 0, 4);
	}
	void Outfits6_OnToggle (tk2dUIToggleButton obj)
	{
		Outfits1.SetOn(false);
		if(bikesSelected)
			MakeBike(prevBikeSelected >=0 ? prevBikeSelected : 0, 5);
		else
			MakeCharacter(prevCharSelected >=0 ? prevCharSelected : 0, 5);
	}
	
	
	/// <summary>
	/// Each item button previews its ID with costume 0 and resets the outfit toggle. A second press
	/// on the same button equips through MakeCharacter.
	/// </summary>
	void BoyOnPress()
	{
		MakeCharacter(0, 0);
		Outfits1.SetOn(true);
	}
	
	void EricOnPress()
	{
		MakeCharacter(1, 0);
		Outfits1.SetOn(true);
	}
	
	void TrendyOnPress()
	{
		MakeCharacter(2, 0);
		Outfits1.SetOn(true);
	}
	
	void GirlOnPress()
	{
		MakeCharacter(3, 0);
		Outfits1.SetOn(true);
	}
	
	void NinjaOnPress()
	{
		MakeCharacter(4, 0);
		Outfits1.SetOn(true);
	}
	
	void DaredevilOnPress()
	{
		MakeCharacter(5, 0);
		Outfits1.SetOn(true);
	}
	
	void CheetahOnPress()
	{
		MakeCharacter(6, 0);
		Outfits1.SetOn(true);
	}
	
	void RobotOnPress()
	{
		MakeCharacter(7, 0);
		Outfits1.SetOn(true);
	}
	
	/// <summary>
	/// Bike buttons pass bike IDs, not character IDs. For example, BikeTrendy passes 6 while Trendy
	/// passes 2.
	/// </summary>
	void BikeBoyOnPress()
	{
		MakeBike(0, 0);
		Outfits1.SetOn(true);
	}
	
	void BikeEricOnPress()
	{
		MakeBike(1, 0);
		Outfits1.SetOn(true);
	}
	
	void BikeTrendyOnPress()
	{
		MakeBike(6, 0);
		Outfits1.SetOn(true);
	}
	
	void BikeRobotOnPress()
	{
		MakeBike(7, 0);
		Outfits1.SetOn(true);
	}
	
	void BikeGirlOnPress()
	{
		MakeBike(2, 0);
		Outfits1.SetOn(true);
	}
	
	void BikeNinjaOnPress()
	{
		MakeBike(3, 0);
		Outfits1.SetOn(true);
	}
	
	void BikeDaredevilOnPress()
	{
		MakeBike(5, 0);
		Outfits1.SetOn(true);
	}
	
	void BikeCheetahOnPress()
	{
		MakeBike(4, 0);
		Outfits1.SetOn(true);
	}

	/// <summary>
	/// Calls EquipOnPress with the default fromDoubleClick = false, so this path may also buy the
	/// item.
	/// </summary>
	void EquipButtonPress()
	{
		EquipOnPress();
	}
	
	/// <summary>
	/// Only starts a login when not already logged in. Any reward arrives later through OnLoggedIn
	/// and FacebookLogin.
	/// </summary>
	void FacebookButtonPress()
	{
		bool IsSignedInToFacebook = AVSharedScripts.AVFacebook.Instance.IsLoggedIn();

		if(!IsSignedInToFacebook)
		{
			AVSharedScripts.AVFacebook.Instance.Login();
			GoogleAnalytics.Instance.LogEvent("Facebook", "Login", "Character Select Screen", 1);
		}
	}
	
	/// <summary>
	/// The reward is gated on PlayerData.SignedInToFacebook being 0, so it is granted once. It
	/// unlocks ID 7 in both catalogues, adds 5000 coins and 5 helmets, copies the GameData totals
	/// into PlayerData, and saves.
	/// </summary>
	void FacebookLogin()
	{
		if(PlayerData.SignedInToFacebook == 0)
		{
			PlayerData.SignedInToFacebook = 1;
			CharacterData.GetDataForID(7).Unlock();
			BikeData.GetDataForID(7).Unlock();

			GameData.CoinsToSpend += 5000;
			PlayerData.Coins = GameData.CoinsToSpend;

			GameData.HelmetQuantity += 5;
			PlayerData.Helmet = GameData.HelmetQuantity;

			PlayerData.SaveAll();
		}
		
		// EquipOnPress works on whichever tab bikesSelected names, not on the check that matched.
		// If both prev IDs are 7, the current tab's item gets equipped twice.
		if(prevCharSelected == 7)
			EquipOnPress(false);
		
		if(prevBikeSelected == 7)
			EquipOnPress(false);
	}

	/// <summary>
	/// Equips the previewed item if it is owned. Otherwise, on an explicit press, it buys the item
	/// when coins allow. In every case it refreshes the panels and the currency text.
	/// </summary>
	void EquipOnPress(bool fromDoubleClick = false)
	{
		if(bikesSelected) // So a bike is equipped
		{
			if(BikeData.GetDataForID(prevBikeSelected).IsEquipped || BikeData.GetDataForID(prevBikeSelected).IsUnlocked)
			{
				PlayerData.BikeSelected = prevBikeSelected;
				GameData.CurrentBikeCostume = prevBikeCostumeSelected;
				PlayerData.GliderSelected = prevGliderSelected;
				GameData.CurrentGliderCostume = prevGliderCostumeSelected;
				DeactivateBikeTicks(prevBikeSelected);
			}
			else if(!fromDoubleClick && CanAfford(true, BikeData.GetDataForID(prevBikeSelected).Price))
			{
				GoogleAnalytics.Instance.LogEvent("Purchase", "Bike", BikeData.GetDataForID(prevBikeSelected).Name, 1);
				Achievements.AddProgressToAchievements(AchievementType.BuyBike, 1);
				// The price is read again after UnlockAndSelect and then deducted. Example: 12,000
				// coins and a price of 5,000 leave 7,000 in both GameData and PlayerData.
				BikeData.GetDataForID(prevBikeSelected).UnlockAndSelect();
				GameData.CoinsToSpend -= BikeData.GetDataForID(prevBikeSelected).Price;

				PlayerData.Coins = GameData.CoinsToSpend;
				PlayerData.BikeSelected = prevBikeSelected;
				GameData.CurrentBikeCostume = prevBikeCostumeSelected;
				PlayerData.GliderSelected = prevGliderSelected;
				GameData.CurrentGliderCostume = prevGliderCostumeSelected;
				// Re-runs the ownership ticks so the new purchase shows its grey tick straight
				// away.
				CheckBikeIfOwned();
				DeactivateBikeTicks(prevBikeSelected);
			}

			// Re-runs SetEquipText so the panel switches from Buy or Equip to its new state.
			SetEquipText(prevBikeSelected, false);
		}
		else // A character is selected
		{
			if(CharacterData.GetDataForID(prevCharSelected).IsEquipped || CharacterData.GetDataForID(prevCharSelected).IsUnlocked)
			{
				PlayerData.CharacterSelected = prevCharSelected;
				GameData.CurrentCharacterCostume = prevCharacterCostumeSelected;
				DeactivateCharacterTicks(prevCharSelected);
			}
			else if(!fromDoubleClick && CanAfford(true, CharacterData.GetDataForID(prevCharSelected).Price))
			{
				GoogleAnalytics.Instance.LogEvent("Purchase", "Character", CharacterData.GetDataForID(prevCharSelected).Name, 1);

				CharacterData.GetDataForID(prevCharSelected).UnlockAndSelect();
				GameData.CoinsToSpend -= CharacterData.GetDataForID(prevCharSelected).Price;
				PlayerData.Coins = GameData.CoinsToSpend;
				PlayerData.CharacterSelected = prevCharSelected;
				GameData.CurrentCharacterCostume = prevCharacterCostumeSelected;
				CheckCharacterIfOwned();
				DeactivateCharacterTicks(prevCharSelected);
			}

			SetEquipText(prevCharSelected, true);
		}
		// Refreshed on every path, since a purchase may have changed the totals.
		CoinsText.text = GameData.CoinsToSpend.ToString("N0");
		GemsText.text = GameData.GemsToSpend.ToString("N0");
	}
	
	/// <summary>
	/// Uses &gt;=, so an exact balance is enough. On a shortfall it navigates to the coin or gem
	/// shop before returning false. Callers here always pass true (coins).
	/// </summary>
	bool CanAfford(bool coinNotGem, float price)
	{
		if(coinNotGem)
		{
			if(GameData.CoinsToSpend >= price)
			{
				return true;
			}
			else
			{
				CoinButtonOnClick();
				return false;
			}
		}
		else
		{
			if(GameData.GemsToSpend >= price)
			{
				return true;
			}
			else
			{
				GemButtonOnClick();
				return false;
			}
		}
	}
	
	/// <summary>
	/// True while the character's next idle must be plain "Idle". It is set after IdleStart and
	/// after each random action.
	/// </summary>
	bool justStartedIdle = false;
	/// <summary>
	/// Acts only while the panel is showing, and only when no clip is playing, so each choice lasts
	/// until the current clip ends. It dereferences bikeOrCharacter, so it relies on Show having
	/// built a preview.
	/// </summary>
	void Update ()
	{
		if(bikesSelected && IsPanelShowing())
		{
			if(!bikeOrCharacter.animation.isPlaying)
				bikeOrCharacter.animation.Play("SelectScreenIdle");
		}
		else if(!bikesSelected && IsPanelShowing())
		{
			if(!bikeOrCharacter.animation.isPlaying)
			{
				// When the character starts to idle, he will always just idle.
				if(justStartedIdle)
				{
					bikeOrCharacter.animation.Play("Idle");
					justStartedIdle = false;
				}
				else // When animations are finished, pot the dice, expect idle to pick more often
				{
					// Range with int arguments excludes the upper bound, so 0, 1 and 2 each have a
					// one-third chance. Because every action is followed by a forced Idle, a
					// sequence such as IdleAction2, Idle, Idle, IdleAction1, Idle can occur.
					int temp = UnityEngine.Random.Range(0,3);
					if(temp == 0)
					{
						bikeOrCharacter.animation.Play("Idle");
					}
					else if(temp == 1)
					{
						justStartedIdle = true;
						bikeOrCharacter.animation.Play("IdleAction1");
					}
					else
					{
						justStartedIdle = true;
						bikeOrCharacter.animation.Play("IdleAction2");
					}
				}
			}
		}
	}
	
	
	void InitScroll()
	{
		// Converts a distance in content units into the scroll area's normalized Value by dividing
		// by the scrollable length (content minus visible).
		var normalized = 1f / (
			ScrollAreaBike.ContentLength - ScrollAreaBike.VisibleAreaLength);
	
		// Items at PosOnBar 2 or below give 0. Example: content 3.0 and visible 1.8 give
		// normalized 1/1.2; PosOnBar 5 gives 0.3 * 3 = 0.9, so Value becomes 0.75. It reads the
		// prev IDs, so it must run after Show has copied them.
		ScrollAreaBike.Value = normalized * Mathf.Max(0, 0.3f * (BikeData.GetDataForID(prevBikeSelected).PosOnBar - 2));

		normalized = 1f / (
			ScrollAreaCharacter.ContentLength - ScrollAreaCharacter.VisibleAreaLength);
		
		ScrollAreaCharacter.Value = normalized * Mathf.Max(0, 0.3f * (CharacterData.GetDataForID(prevCharSelected).PosOnBar - 2));
	}

	/// <summary>
	/// The order matters. The prev fields are filled before MakeCharacter, so MakeCharacter sees a
	/// match and re-equips the saved character through EquipOnPress(true).
	/// </summary>
	public override void Show()
	{
		base.Show();
		
		CoinsText.text = GameData.CoinsToSpend.ToString("N0");
		GemsText.text = GameData.GemsToSpend.ToString("N0");
		BikeScroll.SetActive(false);
		CharacterScroll.SetActive(true);
				
		Outfits1.SetOn(GameData.CurrentCharacterCostume <= 0);
		bikesSelected = false;
		
		prevCharSelected = PlayerData.CharacterSelected;
		prevBikeSelected = PlayerData.BikeSelected;
		prevGliderSelected = PlayerData.GliderSelected;
		
		prevCharacterCostumeSelected = GameData.CurrentCharacterCostume;
		prevBikeCostumeSelected = GameData.CurrentBikeCostume;
		prevGliderCostumeSelected = GameData.CurrentGliderCostume;
		
		BikeScroll.SetActive(false);
		CharacterScroll.SetActive(true);
		
		// Only the first outfit toggle stays visible on this screen.
		Outfits2.gameObject.SetActive(false);
		Outfits3.gameObject.SetActive(false);
		Outfits4.gameObject.SetActive(false);
		Outfits5.gameObject.SetActive(false);
		Outfits6.gameObject.SetActive(false);
		
		MakeCharacter(PlayerData.CharacterSelected, GameData.CurrentCharacterCostume);
		InitScroll();
		StartCoroutine(AnimatedShow());
		// The ownership ticks are recomputed each time the panel opens, so purchases made
		// elsewhere show up.
		CheckCharacterIfOwned();
		CheckBikeIfOwned();
		
		MenuTitle.text = "Select your character";
	}

	void ResetTransformsForAnimation()
	{
	}

	/// <summary>
	/// Calls the empty reset method and ends on its first step, so the panel appears with no
	/// transition.
	/// </summary>
	IEnumerator AnimatedShow()
	{
		ResetTransformsForAnimation();
		
		yield break;
	}
	
	/// <summary>
	/// Nothing yields before finishAction, so StartCoroutine runs this body at once: m_Animating
	/// goes true and back to false, and then the callback runs, all before StartCoroutine returns.
	/// </summary>
	IEnumerator AnimatedHide(System.Action finishAction)
	{
		m_Animating = true;
		
		m_Animating = false;
		
		finishAction();
		
		yield break;
	}

	
	/// <summary>
	/// Routes the platform back action to the same handler as the on-screen back button.
	/// </summary>
	public override void OnBackButtonPressed() { BackButtonOnClick(); }

	/// <summary>
	/// Steps by the same 0.3 content units as InitScroll, converted to normalized Value, on
	/// whichever tab is active.
	/// </summary>
	void ScrollLeftOnClick()
	{
		if(bikesSelected)
			ScrollAreaBike.Value -= 1f/(ScrollAreaBike.ContentLength - ScrollAreaBike.VisibleAreaLength) * (0.3f);
		else
			ScrollAreaCharacter.Value -= 1f/(ScrollAreaCharacter.ContentLength - ScrollAreaCharacter.VisibleAreaLength) * (0.3f);
	}

	void ScrollRightOnClick()
	{
		if(bikesSelected)
			ScrollAreaBike.Value += 1f/(ScrollAreaBike.ContentLength - ScrollAreaBike.VisibleAreaLength) * (0.3f);
		else
			ScrollAreaCharacter.Value += 1f/(ScrollAreaCharacter.ContentLength - ScrollAreaCharacter.VisibleAreaLength) * (0.3f);
	}
	
	/// <summary>
	/// Destroys the preview before the shop opens, since the root-level instance is not part of the
	/// menu. It passes 2 to DisplayShopMenu, while GemButtonOnClick passes 1.
	/// </summary>
	void CoinButtonOnClick()
	{
		if ( m_Animating ) return;
		GameAudioController.PlayMenuBack();
		StartCoroutine(AnimatedHide(delegate()
		{
			if(bikeOrCharacter!=null)
			{
				Destroy(bikeOrCharacter);
				bikeOrCharacter = null;
			}

			NMenuManager.Manager.DisplayShopMenu(2,"Character Select");
		}));
	}

	void GemButtonOnClick()
	{
		if ( m_Animating ) return;
		GameAudioController.PlayMenuBack();
		StartCoroutine(AnimatedHide(delegate()
		{
			if(bikeOrCharacter!=null)
			{
				Destroy(bikeOrCharacter);
				bikeOrCharacter = null;
			}

			NMenuManager.Manager.DisplayShopMenu(1,"Character Select");
		}));
	}

	/// <summary>
	/// DestroyAll runs before the m_Animating check, so the manager is cleared even when the
	/// handler returns early. The preview is destroyed and this menu is popped from NMenuManager.
	/// </summary>
	void BackButtonOnClick()
	{
		Debug.Log ("CLICKL");
        CharacterBikeManager.DestroyAll();
		if ( m_Animating ) return;
		GameAudioController.PlayMenuBack();
		StartCoroutine(AnimatedHide(delegate()
		{
			if(bikeOrCharacter!=null)
			{
				Destroy(bikeOrCharacter);
				bikeOrCharacter = null;
			}

			NMenuManager.Manager.PopMenu();
		}));
	}
}
