/// <summary>
/// Opens house advert links, tagged with a fixed app name and slot, and the more-games page through
/// Android marketplace calls.
/// </summary>
internal class AVHouseAdInterface
{

    public static void OpenHouseAdUrl(string urlLink, string fromSlotId) {
		AVAndroidInterface.HouseAds.ShowAppLinkInMarketPlaceWithReferral(urlLink, "BMX Blast", fromSlotId);
    }
	
	public static void OpenMoreGamesPage() {
		AVAndroidInterface.HouseAds.ShowMoreGamesInMarketPlace();
	}
}
