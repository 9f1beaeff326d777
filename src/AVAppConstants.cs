/// <summary>
/// Holds the game's configuration: ad-network selectors, per-platform ad, analytics and store
/// settings, package identifiers, and the catalog of consumable in-app purchases. Each catalog
/// entry pairs one product id per store with a display label and a callback. When a purchase
/// completes, that callback logs an IAP event tagged with MenuShop.InAppFrom. It then adds a fixed
/// amount to GameData's spendable gems or coins, copies the new total into PlayerData and saves it.
/// The callbacks are static fields declared above InAppPurchases, and static initializers run in
/// textual order, so they already hold delegates when the array captures them; moving the array
/// above them would leave every OnBought null.
/// </summary>
public class AVAppConstants
{
	/// <summary>
	/// Selector values for the ad network used on a platform; iOSAddNetwork below picks one of
	/// these two.
	/// </summary>
	public const int ADMOB = 0;
	public const int MO_PUB = 1;

	public const string AppPHPBackendURL = "http://";

	public const string FacebookAppID = "";
	public const string FacebookPageId = "";
	
	/// <summary>
	/// Static rather than const, so other code can change it at runtime and the value is not baked
	/// into callers at compile time.
	/// </summary>
	public static int PreferredPicSize = 64;

	public const string appReferralName = "BMX Blast";

	public const string iOSAppId = "";

	public const string iOSHeyZapKey = "";
	public const string iOSAdMobKey = "";
	public const string iOSAdMobInterstitialKey = "";
	public const string iOSHouseAdLink = "http://store.example";
	public const string iOSGoogleAnalyticsId = "";
	/// <summary>
	/// Chooses ADMOB (0) rather than MO_PUB (1) as the iOS ad network.
	/// </summary>
	public const int iOSAddNetwork = ADMOB;
	public const string IOSPackageName = "com.testga.a";
	public const string iOSAdColonyAppKey = "";
	
	public const string iOSUnityAdsKey = "IOS_UNITY_ADS_GAME_ID";
	/// <summary>
	/// Three reward-video zones: free coins, home page and end of level; the Android block repeats
	/// the same zone names.
	/// </summary>
	public const string iOSUnityAdsZoneIdFreeCoins = "rewardedVideoZone";	
	public const string iOSUnityAdsZoneIdHomePage = "rewardedVideoZoneGem";	
	public const string iOSUnityAdsZoneIdEndOfLevel = "rewardedVideoZoneEoL";	
	
	/// <summary>
	/// Mutable three-slot array in which only the third slot is filled; elements can be reassigned
	/// at runtime.
	/// </summary>
	public static string[] iOSAdColonyZones = new string[3] {"", "", "IOS_ADCOLONY_ZONE_ID"};
	

	public const string AndroidPackageName = "com.bririvik";
	public const string AndroidHeyZapAppKey = "";
	public const string AndroidPackageId = "";
	public const string AndroidAdMobKey = "";
	public const string AndroidAdMobInterstitialKey = "";
	public const string AndroidHouseAdLink = "http://store.example";
	public const string AndroidGoogleAnalyticsId = "";
	public const string AndroidAdColonyAppKey = "";
	
	public static string[] AndroidAdColonyZones = new string[3] {"", "", "ANDROID_ADCOLONY_ZONE_ID"};
	
	public const string AndroidUnityAdsKey = "ANDROID_UNITY_ADS_GAME_ID";
	public const string AndroidUnityAdsZoneIdFreeCoins = "rewardedVideoZone";	
	public const string AndroidUnityAdsZoneIdHomePage = "rewardedVideoZoneGem";	
	public const string AndroidUnityAdsZoneIdEndOfLevel = "rewardedVideoZoneEoL";	
	
	public const string AmazonAdMobKey = "";
	public const string AmazonAdMobInterstitialKey = "";
	public const string AmazonHouseAdLink = "http://store.example";
	public const string AmazonGoogleAnalyticsId = "";
	public const string AmazonPackageName = "";
		
	public const string WindowsHouseAdLink = "http://store.example";

	public const string WP8HouseAdLink = "http://ads.example/a/ad/48";
	public const string WP8StoreLink = "https://www.microsoft.com/store/apps/9nblggh6gsd7";
	public const string WP8AdUnitKey = "";
	public const string WP8AdAppId = "WP8_AD_APP_ID";
	public const string WP8AdMobInterstitialKey = "WP8_ADMOB_INTERSTITIAL_KEY";

	public const string WebAdLink = "http://store.example";
	
	/// <summary>
	/// Static, not const, so the share link can be replaced at runtime.
	/// </summary>
	public static string BITLY_LINK = "http://share.example";

	public const string AndroidIapEncodedKey = "";
	public static string AndroidGooglePlayId = "ANDROID_GOOGLE_PLAY_ID";

	/// <summary>
	/// Adds to GameData.GemsToSpend first and then assigns that total to PlayerData.Gems, so
	/// PlayerData takes the running balance rather than adding again; e.g. 40 gems plus 25 gives
	/// 65, stored and saved. SaveAll runs last so the updated total is what gets written.
	/// </summary>
	static InAppBoughtFunction OnFirsGemPack = delegate {
		GoogleAnalytics.Instance.LogEvent("IAP", "Handful Of Gems", MenuShop.InAppFrom, 1L);
		GameData.GemsToSpend += 25;
		PlayerData.Gems = GameData.GemsToSpend;
		PlayerData.SaveAll();
	};
	/// <summary>
	/// Same pattern as the first gem pack, crediting 110 gems.
	/// </summary>
	static InAppBoughtFunction OnSecondGemPack = delegate {
		GoogleAnalytics.Instance.LogEvent("IAP", "Pouch Of Gems", MenuShop.InAppFrom, 1L);
		GameData.GemsToSpend += 110;
		PlayerData.Gems = GameData.GemsToSpend;
		PlayerData.SaveAll();
	};
	/// <summary>
	/// Same pattern, crediting 300 gems.
	/// </summary>
	static InAppBoughtFunction OnThirdGemPack = delegate {
		GoogleAnalytics.Instance.LogEvent("IAP", "Crate Of Gems", MenuShop.InAppFrom, 1L);
		GameData.GemsToSpend += 300;
		PlayerData.Gems = GameData.GemsToSpend;
		PlayerData.SaveAll();
	};
	/// <summary>
	/// Same pattern, crediting 700 gems.
	/// </summary>
	static InAppBoughtFunction OnFourthGemPack = delegate {
		GoogleAnalytics.Instance.LogEvent("IAP", "Safe Of Gems", MenuShop.InAppFrom, 1L);
		GameData.GemsToSpend += 700;
		PlayerData.Gems = GameData.GemsToSpend;
		PlayerData.SaveAll();
	};
	/// <summary>
	/// Coin packs follow the gem pattern on CoinsToSpend and PlayerData.Coins; e.g. 5,000 coins
	/// plus 7,000 gives 12,000, saved.
	/// </summary>
	static InAppBoughtFunction OnFirstCoinPack = delegate {
		GoogleAnalytics.Instance.LogEvent("IAP", "Handful Of Coins", MenuShop.InAppFrom, 1L);
		GameData.CoinsToSpend += 7000;
		PlayerData.Coins = GameData.CoinsToSpend;
		PlayerData.SaveAll();
	};
	/// <summary>
	/// Credits 40,000 coins.
	/// </summary>
	static InAppBoughtFunction OnSecondCoinPack = delegate {
		GoogleAnalytics.Instance.LogEvent("IAP", "Pouch Of Coins", MenuShop.InAppFrom, 1L);
		GameData.CoinsToSpend += 40000;
		PlayerData.Coins = GameData.CoinsToSpend;
		PlayerData.SaveAll();
	};
	/// <summary>
	/// Credits 180,000 coins.
	/// </summary>
	static InAppBoughtFunction OnThirdCoinPack = delegate {
		GoogleAnalytics.Instance.LogEvent("IAP", "Backpack Of Coins", MenuShop.InAppFrom, 1L);
		GameData.CoinsToSpend += 180000;
		PlayerData.Coins = GameData.CoinsToSpend;
		PlayerData.SaveAll();
	};
	/// <summary>
	/// Credits 495,000 coins.
	/// </summary>
	static InAppBoughtFunction OnFourthCoinPack = delegate {
		GoogleAnalytics.Instance.LogEvent("IAP", "Crate Of Coins", MenuShop.InAppFrom, 1L);
		GameData.CoinsToSpend += 495000;
		PlayerData.Coins = GameData.CoinsToSpend;
		PlayerData.SaveAll();
	};
	/// <summary>
	/// Credits 1,100,000 coins, the largest pack.
	/// </summary>
	static InAppBoughtFunction OnFifthCoinPack = delegate {
		GoogleAnalytics.Instance.LogEvent("IAP", "Safe Of Coins", MenuShop.InAppFrom, 1L);
		GameData.CoinsToSpend += 1100000;
		PlayerData.Coins = GameData.CoinsToSpend;
		PlayerData.SaveAll();
	};

	/// <summary>
	/// Nine entries, four gem packs followed by five coin packs, all consumable, each using the
	/// same product id on all four stores. The label sent to analytics comes from the callback, not
	/// from the entry's Name.
	/// </summary>
	public static AVInAppID[] InAppPurchases = new AVInAppID[]
	{
		new AVInAppID{
			// Display is the text shown for the pack and matches the amount its callback credits,
			// e.g. "25 Gems" for OnFirsGemPack.
			Name = "Pouch Of Gems",
			AndroidID = "bikeblastgems1",
			iOSID = "bikeblastgems1",
			WindowsPhoneID = "bikeblastgems1",
			AmazonID = "bikeblastgems1",
			Display = "25 Gems",
			isConsumable = true,
			OnBought = OnFirsGemPack},
		new AVInAppID{
			Name = "Bag Of Gems",
			AndroidID = "bikeblastgems2",
			iOSID = "bikeblastgems2",
			WindowsPhoneID = "bikeblastgems2",
			AmazonID = "bikeblastgems2",
			Display = "110 Gems",
			isConsumable = true,
			OnBought = OnSecondGemPack
		}, 
		new AVInAppID
		{
			Name = "Crate Of Gems",
			AndroidID = "bikeblastgems3",
			iOSID = "bikeblastgems3",
			WindowsPhoneID = "bikeblastgems3",
			AmazonID = "bikeblastgems3",
			Display = "300 Gems",
			isConsumable = true,
			OnBought = OnThirdGemPack
		}, 
		new AVInAppID
		{
			Name = "Safe Of Gems",
			AndroidID = "bikeblastgems4",
			iOSID = "bikeblastgems4",
			WindowsPhoneID = "bikeblastgems4",
			AmazonID = "bikeblastgems4",
			Display = "700 Gems",
			isConsumable = true,
			OnBought = OnFourthGemPack
		}, 
		new AVInAppID
		{
			Name = "Handful Of Coins",
			AndroidID = "bikeblastcoins1",
			iOSID = "bikeblastcoins1",
			WindowsPhoneID = "bikeblastcoins1",
			AmazonID = "bikeblastcoins1",
			Display = "7,000 Coins",
			isConsumable = true,
			OnBought = OnFirstCoinPack
		}, 
		new AVInAppID
		{
			Name = "Pouch Of Coins",
			AndroidID = "bikeblastcoins2",
			iOSID = "bikeblastcoins2",
			WindowsPhoneID = "bikeblastcoins2",
			AmazonID = "bikeblastcoins2",
			Display = "40,000 Coins",
			isConsumable = true,
			OnBought = OnSecondCoinPack
		}, 
		new AVInAppID
		{
			Name = "Bag Of Coins",
			AndroidID = "bikeblastcoins3",
			iOSID = "bikeblastcoins3",
			WindowsPhoneID = "bikeblastcoins3",
			AmazonID = "bikeblastcoins3",
			Display = "180,000 Coins",
			isConsumable = true,
			OnBought = OnThirdCoinPack
		}, 
		new AVInAppID
		{
			Name = "Crate Of Coins",
			AndroidID = "bikeblastcoins4",
			iOSID = "bikeblastcoins4",
			WindowsPhoneID = "bikeblastcoins4",
			AmazonID = "bikeblastcoins4",
			Display = "495,000 Coins",
			isConsumable = true,
			OnBought = OnFourthCoinPack
		},
		new AVInAppID
		{
			Name = "Safe Of Coins",
			AndroidID = "bikeblastcoins5",
			iOSID = "bikeblastcoins5",
			WindowsPhoneID = "bikeblastcoins5",
			AmazonID = "bikeblastcoins5",
			Display = "1,100,000 Coins",
			isConsumable = true,
			OnBought = OnFifthCoinPack
		},
	};
}
