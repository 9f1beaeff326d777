using UnityEngine;
using System.Collections;

/**
 * This is a simple * SINGLETON * class that encapsulates all of our Adcolony Ad code.
 * It functions in exactly the same way as the AVAdColonyManagerAndroid class except that 
 * it only performs editor actions.
 */

public class AVAdColonyManagerEditor: AVAdColonyManager  
{
    public override void OnStart()
    {        
    }   
	
	public override void ShowVideo(int zoneIndex)
	{
        StartCoroutine(VideoCompleted());
	}

    IEnumerator VideoCompleted()
    {
        yield return new WaitForEndOfFrame();
        // Always reports the fixed zone "Resurrection", whatever index was requested.
        VideoComplete("Resurrection");
    }

    public override bool VideoAvailable(int zoneIndex)
    {
        return true;
    }	    
    
}
