using UnityEngine;
using System;

public abstract class AVHeyZapManager : MonoBehaviour
{
    public System.Action<string> OnVideoWatched;
    public System.Action OnVideoShown;
    public System.Action OnVideoDismissed;

    public static AVHeyZapManager m_Instance; // static instance of the run time class

	#region Singleton
			
	public static AVHeyZapManager Instance
	{
		get
		{  
			if (m_Instance == null)
			{
#if UNITY_EDITOR
				m_Instance = new GameObject().AddComponent<AVHeyZapManagerEditor>();
#elif (!UNITY_ANDROID)
				return null;
#else
                m_Instance = new GameObject().AddComponent<AVHeyZapManagerAndroid>();
#endif
                m_Instance.OnStart();
                m_Instance.name = "AVHeyZapManager";
                DontDestroyOnLoad(m_Instance.gameObject);
			}

			return m_Instance;
		}
	}
	
	#endregion

    protected string m_lastZone = null;

    public abstract void OnStart();
    public abstract void ShowVideo(string videoZone);
    public abstract bool VideoAvailable();

    /** Video callbacks from Native Code */
    public void VideoComplete(string param)
    {
        if (OnVideoWatched != null)
        {
            OnVideoWatched(m_lastZone);
        }
    }

    public void NoAdAvailable(string param)
    {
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
