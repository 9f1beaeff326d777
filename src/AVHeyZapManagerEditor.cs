using UnityEngine;
using System.Collections;

/**
 * This is a simple * SINGLETON * class that encapsulates all of our AVHeyZap Ad code.
 * It functions in exactly the same way as the AVHeyZapManagerAndroid class except that 
 * it only performs editor actions.
 */

public class AVHeyZapManagerEditor: AVHeyZapManager  
{
    public override void OnStart()
    {        
    }   
	
	public override void ShowVideo(string videoZone)
	{
        m_lastZone = videoZone;
        // Simulates a finished ad. OnVideoWatched fires at the end of the frame, so handlers
        // attached right after this call still run.
        StartCoroutine(VideoCompleted(videoZone));
	}

    IEnumerator VideoCompleted(string videoZone)
    {
        yield return new WaitForEndOfFrame();
        VideoComplete(videoZone);
    }

    public override bool VideoAvailable()
    {
        // The editor always claims a video is ready.
        return true;
    }	    
    
}
