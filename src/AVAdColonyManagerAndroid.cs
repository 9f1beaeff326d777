/*
 * Maps AdColony zone indices to zone ids from AVAppConstants and forwards setup, show and
 * availability calls to the native Android video interface.
 */
using UnityEngine;

public class AVAdColonyManagerAndroid : AVAdColonyManager
{
    public override void OnStart()
    {
        string zones = string.Empty;
        int i;
        for (i = 0; i < AVAppConstants.AndroidAdColonyZones.Length; i++ )
        {
            // Each zone gets a trailing comma, so zones A and B give "A,B,".
            zones += AVAppConstants.AndroidAdColonyZones[i]+",";
        }
        AVAndroidInterface.Videos.SetUp("YOUR_ADCOLONY_APP_ID", zones);
    }

	public override void ShowVideo(int zoneIndex)
	{
        AVAndroidInterface.Videos.ShowVideo(AVAppConstants.AndroidAdColonyZones[zoneIndex]);
	}

    public override bool VideoAvailable(int zoneIndex)
    {
        return AVAndroidInterface.Videos.IsVideoAvailable(AVAppConstants.AndroidAdColonyZones[zoneIndex]);
    }

}
