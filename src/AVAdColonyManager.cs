using UnityEngine;
using System;

public abstract class AVAdColonyManager : MonoBehaviour
{
    public System.Action<string> OnVideoWatched;
    public System.Action OnVideoShown;
    public System.Action OnVideoDismissed;

    public static AVAdColonyManager m_Instance; // static instance of the run time class

	#region Singleton
			
	public static AVAdColonyManager Instance
	{
		get
		{  
			if (m_Instance == null)
			{
                // The editor gets its own subclass and a platform other than Android gets none.
                // OnStart runs before naming, and DontDestroyOnLoad keeps the object across scene
                // loads.
#if UNITY_EDITOR
				m_Instance = new GameObject().AddComponent<AVAdColonyManagerEditor>();
#elif (!UNITY_ANDROID)
				return null;
#else
                m_Instance = new GameObject().AddComponent<AVAdColonyManagerAndroid>();
#endif
                m_Instance.OnStart();
                m_Instance.name = "AVAdColonyManager";
                DontDestroyOnLoad(m_Instance.gameObject);
			}

			return m_Instance;
		}
	}
	
	#endregion

    public abstract void OnStart();
    public abstract void ShowVideo(int zoneIndex);
    public abstract bool VideoAvailable(int zoneIndex);

    /** Video callbacks from Native Code */
    public void VideoComplete(string zoneId)
    {
        // The zone comes from the native callback argument itself, since no last zone is stored.
        if (OnVideoWatched != null)
        {
            OnVideoWatched(zoneId);
        }
    }

    public void NoAdAvailable(string param)
    {
        // Only shows a message box; no handler is told.
        AVMsgBox.Show("Video Advert", "No Video Available", AVMsgBoxType.OK);
    }

    public void VideoShown(string param)
    {
        if (OnVideoShown != null)
        {
            OnVideoShown();
        }
    }

    public void VideoDismissed(string param)
    {
        if (OnVideoDismissed != null)
        {
            OnVideoDismissed();
        }
    }
}
