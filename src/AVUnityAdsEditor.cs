using UnityEngine;
using System.Collections;

/**
 * This is a simple * SINGLETON * class that encapsulates all of our AVUnityAds Ad code.
 * It functions in exactly the same way as the AVUnityAdsAndroid class except that 
 * it only performs editor actions.
 */

public class AVUnityAdsEditor: AVUnityAdsManager  
{
    public override void OnStart()
    {        
    }   
	
	public override void ShowVideo(string zoneIndex)
	{
        m_lastZone = zoneIndex;
        // Reports the video as watched at the end of the frame, with no real ad shown. Handlers
        // attached after this call still receive it.
        StartCoroutine(VideoCompleted(zoneIndex));
	}

    IEnumerator VideoCompleted(string zoneIndex)
    {
        yield return new WaitForEndOfFrame();
        VideoComplete(zoneIndex);
    }

    public override bool VideoAvailable(string zoneIndex)
    {
        return true;
    }	    
    
}
