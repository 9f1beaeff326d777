using UnityEngine;

public abstract class AVAdMobManager : MonoBehaviour
{
    public static AVAdMobManager m_Instance; // static instance of the run time class

	protected AVAdPositionConfiguration m_BannerConfig = AVAdPositionConfiguration.eAdConfigBottomCenter;
    protected bool m_ShowingAdvert = false;

	#region Singleton
			
	public static AVAdMobManager Instance
	{
		get
		{  
			if (m_Instance == null)
			{
#if UNITY_ANDROID
				m_Instance = new GameObject().AddComponent<AVAdMobManagerAndroid>();
#elif UNITY_IPHONE
                m_Instance = new GameObject().AddComponent<AVAdMobManagerIOS>();
#else
				m_Instance = new GameObject().AddComponent<AVAdMobManagerMac>();
#endif
				m_Instance.OnStart();
				m_Instance.name = "AVAdMobManager";
				DontDestroyOnLoad(m_Instance.gameObject);
			}

			return m_Instance;
		}
	}
	
	#endregion
	
	// Class methods
	public abstract void OnStart();
	public abstract void OnStartWithKey(string key);
	
	public virtual void ShowBannerWithConfiguration(AVAdPositionConfiguration config)
    {
		SetBannerConfiguration(config);
		ShowBanner();
    }

	public abstract void ShowBanner();	
	public abstract void HideBanner();
	public abstract float GetAdvertHeight();

	public virtual void SetBannerConfiguration(AVAdPositionConfiguration config)
    {
		m_BannerConfig = config;
    }

    public bool IsAdvertShowing()
    {
        return m_ShowingAdvert;
    }

	// Interstitial Ad Methods
	public abstract void CreateAdMobInterstitials();	
	public abstract bool IsAdMobInterstitialReady();
	public abstract void ShowAbMobIntersitial();
}
