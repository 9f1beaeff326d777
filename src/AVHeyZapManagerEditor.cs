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
	
	public override void ShowVideo(string zoneIndex)
	{
        m_lastZone = zoneIndex;
        // Simulates a finished ad. OnVideoWatched fires at the end of the frame, so handlers
        // attached right after this call still run.
        StartCoroutine(VideoCompleted(zoneIndex));
	}

    IEnumerator VideoCompleted(string zoneIndex)
    {
        yield return new WaitForEndOfFrame();
        VideoComplete(zoneIndex);
    }

    public override bool VideoAvailable()
    {
        // The editor always claims a video is ready.
        return true;
    }	    
    
}
