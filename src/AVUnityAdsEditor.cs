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
	
	public override void ShowVideo(string videoZone)
	{
        m_lastZone = videoZone;
        // Reports the video as watched at the end of the frame, with no real ad shown. Handlers
        // attached after this call still receive it.
        StartCoroutine(VideoCompleted(videoZone));
	}

    IEnumerator VideoCompleted(string videoZone)
    {
        yield return new WaitForEndOfFrame();
        VideoComplete(videoZone);
    }

    public override bool VideoAvailable(string videoZone)
    {
        return true;
    }	    
    
}
