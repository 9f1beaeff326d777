using UnityEngine;

/// <summary>
/// The rider. It rides the cells of csGranRun one after the other: GameData.PlayerTimer is the part
/// of the current cell ridden, from 0 to 1.
/// </summary>
public class GamePlayer : MonoBehaviour
{
	public PlayerState currentPlayerState;
	public float PlayerUpdateTimeMultiplier = 1f;
	public float boostMult = 1f;

	public AudioSource m_RocketAudio;
	public BMXCharaceBikeManager CharacterBikeManager;

	GameObject m_Character;
	GameObject m_Bike;

	/// <summary>
	/// Puts the rider at the start of the track, zeroes the unfinished one-run missions and builds
	/// the rider's model.
	/// </summary>
	public void CreatePlayer()
	{
		currentPlayerState = PlayerState.Riding;
		GameData.PlayerCurrentCell = csGranRun.Instance.m_cells[0];
		GameData.PlayerCurrentCell.Visited = true;
		GameData.PlayerTimer = 0;
		transform.position = GameData.PlayerCurrentCell.PointAt(0);
		Mission.ResetOneRunMissions();
		PlayerData.PlayedBefore = true;
		CreateCharacterModel(false);
	}

	/// <summary>
	/// Rides on at PlayerRunSpeed × PlayerUpdateTimeMultiplier × boostMult cells a second. Entering
	/// the next cell marks it visited, makes it the current cell and counts it for the missions;
	/// leaving the TutorialEnd cell completes the tutorial. With no next cell yet the rider waits at
	/// the end of the current one.
	/// </summary>
	public void OnUpdate()
	{
		stCell cell = GameData.PlayerCurrentCell;
		GameData.PlayerTimer += GameData.PlayerRunSpeed * PlayerUpdateTimeMultiplier * boostMult * Time.deltaTime;
		while (GameData.PlayerTimer >= 1f)
		{
			stCell next = cell.GetNextCell();
			if (next == null)
			{
				GameData.PlayerTimer = 1f;
				break;
			}
			if (cell.CellType == enCellType.TutorialEnd)
			{
				PlayerData.CompletedTutorial = true;
			}
			GameData.PlayerTimer -= 1f;
			cell = next;
			cell.Visited = true;
			GameData.PlayerCurrentCell = cell;
			Mission.UpdateCurrentTile();
		}
		transform.position = cell.PointAt(GameData.PlayerTimer);
	}

	/// <summary>
	/// Builds the selected rider and bike, in their costumes, on the rider.
	/// </summary>
	public void CreateCharacterModel(bool fromMenu)
	{
		Destroy(m_Character);
		Destroy(m_Bike);
		m_Character = CreateModel(CharacterBikeManager.GetCharacter(PlayerData.CharacterSelected, GameData.CurrentCharacterCostume));
		m_Bike = CreateModel(CharacterBikeManager.GetBike(PlayerData.BikeSelected, GameData.CurrentBikeCostume));
	}

	GameObject CreateModel(BMXCharacterAssetData asset)
	{
		if (!asset.IsLoaded())
		{
			asset.Load();
		}
		GameObject model = (GameObject)Instantiate(asset.ObjectData);
		model.transform.SetParent(transform, false);
		return model;
	}

	public void MuteRocket(bool mute)
	{
		m_RocketAudio.mute = mute;
	}
}
