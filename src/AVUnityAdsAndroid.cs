/*
 * Forwards Unity Ads setup, show and per-zone availability to the native Android interface, saving
 * the zone before showing so the completion callback reports it.
 */
using UnityEngine;

public class AVUnityAdsAndroid : AVUnityAdsManager
{
    public override void OnStart()
    {
        AVAndroidInterface.UnityAds.SetUp("YOUR_UNITY_ADS_GAME_ID");
    }

	public override void ShowVideo(string videoZone)
	{
        m_lastZone = videoZone;
        AVAndroidInterface.UnityAds.ShowVideo(videoZone);
	}

    public override bool VideoAvailable(string videoZone)
    {
        return AVAndroidInterface.UnityAds.IsVideoAvailable(videoZone);
    }
}
