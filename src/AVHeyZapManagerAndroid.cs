/*
 * Forwards HeyZap setup, show and availability to the native Android interface; ShowVideo stores
 * the zone first so VideoComplete can report it.
 */
using UnityEngine;

public class AVHeyZapManagerAndroid : AVHeyZapManager
{
    public override void OnStart()
    {
        AVAndroidInterface.HeyZap.SetUp("YOUR_HEYZAP_PUBLISHER_ID");
    }

	public override void ShowVideo(string videoZone)
	{
        m_lastZone = videoZone;
        AVAndroidInterface.HeyZap.ShowVideo();
	}

    public override bool VideoAvailable()
    {
        return AVAndroidInterface.HeyZap.IsVideoAvailable();
    }
}
