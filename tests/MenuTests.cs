/*
 * Drives each menu screen through the same NMenuManager stack. Open pushes a screen and runs a
 * frame, taps stand in for button presses, and PressBack holds Escape for a frame. Checks read
 * three things: the screen's text fields, the manager's TopMenu, and the wallet. GameData holds
 * the session wallet, while PlayerData is read back after PlayerPrefs.ReloadFromDisk to prove what
 * was saved. Every test starts from the empty state GameTest sets up.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// The six screens of src/, each built as the scene would build it, shown through NMenuManager
/// and driven by taps.
/// </summary>
public class MenuTests : GameTest
{
	/// <summary>
	/// The manager whose stack top, TopMenu, tells which screen is showing; null means none.
	/// </summary>
	readonly NMenuManager m_Menus;
	/// <summary>
	/// Read only to check which effect clip the last button played.
	/// </summary>
	readonly GameAudioController m_Audio;

	/// <summary>
	/// Each test gets a fresh camera, audio controller and menu manager, run for one frame before
	/// any screen is opened.
	/// </summary>
	public MenuTests()
	{
		Scene.Build<Camera>("Main Camera");
		m_Audio = Scene.Build<GameAudioController>();
		m_Menus = Scene.Build<NMenuManager>();
		Frames(1);
	}

	/// <summary>
	/// Opens a screen as the main menu would; its Start subscribes the buttons on the next frame.
	/// </summary>
	void Open(IMenu menu)
	{
		m_Menus.PushMenu(menu);
		Frames(1);
	}

	/// <summary>
	/// The device's back key, held for one frame.
	/// </summary>
	static void PressBack()
	{
		Input.HoldForOneFrame(KeyCode.Escape);
		Frames(1);
	}

	/// <summary>
	/// Formats with group separators and no decimals in the current culture, so the expected text
	/// matches the screens' own formatting, e.g. 5000 as "5,000" in English.
	/// </summary>
	static string N0(int value)
	{
		return value.ToString("N0");
	}

	[Fact]
	public void CharacterSelectBuysEquipsAndRewardsTheFacebookLoginOnce()
	{
		// 10,000 coins pays for Amy at 5,000 and leaves 5,000, too little for Leon at 10,000.
		// Amy's BMX at 4,000 then leaves 1,000.
		GameData.CoinsToSpend = 10000;
		MenuCharacterSelect menu = m_Menus.m_CharacterSelect;
		Open(menu);
		Assert.NotNull(GameObject.Find("Bmx Boy"));
		Assert.Equal("Max", menu.SelectedName.text);
		Assert.True(menu.EquippedObject.activeSelf);

		menu.Girl.Tap();
		Assert.Equal("Amy", menu.SelectedName.text);
		Assert.Equal(N0(5000), menu.PriceOrEquipped.text);
		Assert.True(menu.BuyObject.activeSelf);
		menu.EquipButton.Tap();
		Assert.Equal(5000, PlayerData.Coins);
		Assert.Equal(N0(5000), menu.CoinsText.text);
		Assert.True(CharacterData.GetDataForID(3).IsUnlocked);
		Assert.True(menu.GirlTick.gameObject.activeSelf);
		Assert.Equal(3, PlayerData.CharacterSelected);
		Assert.True(menu.EquippedObject.activeSelf);

		// Leon costs 10,000: the shop opens on the coins tab and nothing is bought.
		menu.Trendy.Tap();
		menu.EquipButton.Tap();
		Assert.Same(m_Menus.m_Shop, m_Menus.TopMenu);
		Assert.Equal(2, m_Menus.m_Shop.Tab);
		Assert.Equal("Character Select", MenuShop.InAppFrom);
		Assert.Equal(5000, GameData.CoinsToSpend);
		Assert.False(CharacterData.GetDataForID(2).IsUnlocked);
		PressBack();
		Assert.Equal("Amy", menu.SelectedName.text);

		// Max is already owned, so the first tap only selects him and shows the equip button; a
		// second tap on the selected rider equips him.
		menu.Boy.Tap();
		Assert.True(menu.EquipObject.activeSelf);
		menu.Boy.Tap();
		Assert.Equal(0, PlayerData.CharacterSelected);
		Assert.True(menu.BoyTick.gameObject.activeSelf);

		menu.Bikes.Tap();
		menu.BikeGirl.Tap();
		Assert.Equal("Amy's BMX", menu.SelectedName.text);
		Assert.Equal(N0(4000), menu.PriceOrEquipped.text);
		menu.EquipButton.Tap();
		Assert.Equal(1000, PlayerData.Coins);
		Assert.True(BikeData.GetDataForID(2).IsUnlocked);
		Assert.True(menu.GirlBikeTick.gameObject.activeSelf);
		Assert.Equal(2, PlayerData.BikeSelected);

		menu.Characters.Tap();
		menu.Robot.Tap();
		// The login reward takes coins from 1,000 to 6,000 and gives five helmets, bike 7 and
		// rider 7 selected.
		Assert.True(menu.FacebookButton.Tap());
		Assert.Equal(6000, PlayerData.Coins);
		Assert.Equal(5, PlayerData.Helmet);
		Assert.True(BikeData.GetDataForID(7).IsUnlocked);
		Assert.Equal(7, PlayerData.CharacterSelected);
		// Logging in again leaves the coins and helmets unchanged, so the reward is paid once.
		AVSharedScripts.AVFacebook.Instance.Login();
		Assert.Equal(6000, GameData.CoinsToSpend);
		Assert.Equal(5, GameData.HelmetQuantity);

		// Closing the screen empties the stack, hides it, removes the Robot preview and plays
		// MenuBack.
		menu.BackButton.Tap();
		Assert.Null(m_Menus.TopMenu);
		Assert.False(menu.gameObject.activeSelf);
		Assert.Null(GameObject.Find("Robot"));
		Assert.Equal("MenuBack", m_Audio.Effects.clip.name);
	}

	[Fact]
	public void FacebookPopupClosesToTheHighScoreOrDeathMenu()
	{
		MenuFacebookPopup popup = m_Menus.m_FacebookPopup;
		// HitHighscore decides where the popup goes on closing: true leads to the high score menu,
		// false to the death menu.
		GameData.HitHighscore = true;
		Open(popup);
		Frames(20);
		popup.ConnectButton.Tap();
		Assert.True(AVSharedScripts.AVFacebook.Instance.IsLoggedIn());
		Frames(20);
		Assert.False(popup.gameObject.activeSelf);
		Assert.Same(m_Menus.m_HighScore, m_Menus.TopMenu);

		GameData.HitHighscore = false;
		Open(popup);
		Frames(20);
		popup.CloseButton.Tap();
		Frames(20);
		Assert.False(popup.gameObject.activeSelf);
		Assert.Same(m_Menus.m_Death, m_Menus.TopMenu);
	}

	[Fact]
	public void FreeCoinGemPaysEachLikeOnceAndOpensTheShopTabs()
	{
		// Each like pays 750: 50 + 750 = 800, then 800 + 750 = 1,550.
		GameData.CoinsToSpend = 50;
		GameData.GemsToSpend = 7;
		MenuFreeCoinGem screen = m_Menus.m_FreeCoinGem;
		Open(screen);
		Assert.Equal("50", screen.CurrentCoins.text);
		Assert.Equal("7", screen.CurrentGems.text);
		Assert.Equal("Get 750", screen.FacebookRewardBack.text);
		Assert.Equal("Get 750", screen.TwitterRewardBack.text);
		Assert.Equal("Get 100", screen.VideoAdRewardBack.text);

		screen.LikeFacebook.Tap();
		Assert.Equal(800, PlayerData.Coins);
		Assert.False(screen.FacebookHolder.activeSelf);
		screen.LikeTwitter.Tap();
		Assert.Equal(1550, PlayerData.Coins);
		Assert.Equal(N0(1550), screen.CurrentCoins.text);
		Assert.False(screen.TwitterHolder.activeSelf);

		screen.Coins.Tap();
		Assert.Same(m_Menus.m_Shop, m_Menus.TopMenu);
		Assert.Equal(2, m_Menus.m_Shop.Tab);
		Assert.Equal("Free Coin Gem", MenuShop.InAppFrom);
		PressBack();
		// Shown again, the likes already taken stay hidden.
		Assert.False(screen.FacebookHolder.activeSelf);
		Assert.False(screen.TwitterHolder.activeSelf);

		// Cleared so the Gems tap has to record its source again.
		MenuShop.InAppFrom = "";
		screen.Gems.Tap();
		Assert.Equal(1, m_Menus.m_Shop.Tab);
		Assert.Equal("Free Coin Gem", MenuShop.InAppFrom);
		PressBack();

		// This screen's back button plays MenuForward, not MenuBack.
		screen.Back.Tap();
		Assert.Null(m_Menus.TopMenu);
		Assert.False(screen.gameObject.activeSelf);
		Assert.Equal("MenuForward", m_Audio.Effects.clip.name);
	}

	[Fact]
	public void FreeGemToEarnRollsOnceThenCountsDown()
	{
		MenuFreeGemToEarn screen = m_Menus.m_FreeGemToEarn;
		Open(screen);
		Assert.Equal("FREE!", screen.Timer.text);

		// The roll is one of 10, 15, 20 or 1000, paid straight into the session gems, and starts a
		// countdown from 23:59:59.
		screen.ButtonGetFreeGems.Tap();
		int roll = GameData.FreeGemRewardRoll;
		Assert.Contains(roll, new[] { 10, 15, 20, 1000 });
		Assert.Equal(roll, GameData.GemsToSpend);
		Assert.Equal(N0(roll), screen.CurrentGems.text);
		Assert.Equal("23:59:59", screen.Timer.text);
		// Sixty frames later the countdown shows one second less.
		Frames(60);
		Assert.Equal("23:59:58", screen.Timer.text);

		// A tap while the countdown runs pays nothing.
		screen.ButtonGetFreeGems.Tap();
		Assert.Equal(roll, GameData.GemsToSpend);

		// The reload proves the gems and the claim time were written to disk.
		PlayerPrefs.ReloadFromDisk();
		Assert.Equal(roll, PlayerData.Gems);
		GameData.UpdateFreeGemReward();
		Assert.True(GameData.FreeGemRewardTimer > 0);

		// The roll comes due while the countdown still runs: shown again after the shop, the
		// screen stops the countdown and the roll pays.
		GameData.SetLastFreeGemReward(DateTime.Now.AddDays(-1));
		// Pushing the shop and backing out shows this screen again, which then picks up the
		// expired countdown.
		m_Menus.PushMenu(m_Menus.m_Shop);
		PressBack();
		Frames(60);
		Assert.Equal("FREE!", screen.Timer.text);
		screen.ButtonGetFreeGems.Tap();
		// FreeGemRewardRoll is read after the second claim, so it holds the new roll.
		Assert.Equal(roll + GameData.FreeGemRewardRoll, GameData.GemsToSpend);

		PressBack();
		Frames(16);
		Assert.Null(m_Menus.TopMenu);
	}

	[Fact]
	public void FreeGemsInfoPanelPaysFiveGemsOnlyOnce()
	{
		MenuFreeGemsInfoPanel panel = m_Menus.m_FreeGemsInfoPanel;
		Open(panel);
		// The panel is given 45 frames before its button is tapped; the tap pays 5 gems and closes
		// it.
		Frames(45);
		panel.ButtonGetFreeGems.Tap();
		Assert.Equal(5, GameData.GemsToSpend);
		Assert.Null(m_Menus.TopMenu);

		// After a restart, the saved claim still holds.
		PlayerPrefs.ReloadFromDisk();
		Assert.Equal(5, PlayerData.Gems);
		// A second claim after the reload pays nothing and leaves the panel on top.
		Open(panel);
		Frames(45);
		panel.ButtonGetFreeGems.Tap();
		Assert.Equal(5, PlayerData.Gems);
		Assert.Same(panel, m_Menus.TopMenu);
	}

	[Fact]
	public void FreeGemsRollPaysOnShowAndRecordsTheClaim()
	{
		GameData.GemsToSpend = 3;
		MenuFreeGemsRoll screen = m_Menus.m_FreeGemsRoll;
		Open(screen);
		// Opening the screen pays the roll at once, on top of the 3 gems already held.
		Assert.Contains(GameData.FreeGemRewardRoll, new[] { 10, 15, 20, 1000 });
		Assert.Equal(3 + GameData.FreeGemRewardRoll, GameData.GemsToSpend);

		Frames(20);
		// The button only closes the screen; the payment came on showing it.
		screen.ButtonGetFreeGems.Tap();
		Frames(20);
		Assert.Null(m_Menus.TopMenu);
		PlayerPrefs.ReloadFromDisk();
		Assert.Equal(3 + GameData.FreeGemRewardRoll, PlayerData.Gems);
		GameData.UpdateFreeGemReward();
		Assert.True(GameData.FreeGemRewardTimer > 0);
	}

	[Fact]
	public void FreeCoinGemVideoPaysEachTimeWithOneDialogShowing()
	{
		MenuFreeCoinGem screen = m_Menus.m_FreeCoinGem;
		Open(screen);
		screen.WatchVideo.Tap();
		Assert.Equal(100, PlayerData.Coins);
		Assert.True(AVMsgBox.IsShowingDialog());

		// The second watch pays again while the first dialog is still up, yet the earned message
		// is logged only once.
		screen.WatchVideo.Tap();
		Assert.Equal(200, PlayerData.Coins);
		Assert.Equal(N0(200), screen.CurrentCoins.text);
		Assert.Single(Regex.Matches(Log, "You earned 100 coins!"));
	}

	[Fact]
	public void FreeGemToEarnVideoPaysOnlyForTheRewardZones()
	{
		Open(m_Menus.m_FreeGemToEarn);
		// A zone other than the reward zones pays nothing and shows no dialog.
		AVUnityAdsManager.Instance.ShowVideo("otherZone");
		Assert.Equal(0, GameData.CoinsToSpend);
		Assert.False(AVMsgBox.IsShowingDialog());

		// This reward zone pays FreeVideoReward coins and shows the dialog.
		AVUnityAdsManager.Instance.ShowVideo("rewardedVideoZoneEoL");
		Assert.Equal(GameData.FreeVideoReward, PlayerData.Coins);
		Assert.True(AVMsgBox.IsShowingDialog());
	}
}
