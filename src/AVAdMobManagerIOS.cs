/*
 * Tracks iOS banner state without calling any native ad code: showing and hiding only flip the
 * shared showing flag, first marking the manager initialized if needed. The banner height is a
 * fixed 200, and interstitials are never ready.
 */
using UnityEngine;

public class AVAdMobManagerIOS : AVAdMobManager
{
	private bool m_Initialized = false;
	private int m_AdvertHeight;

    public override void OnStart()
    {
        InitializeAds();
    }

	public override void OnStartWithKey(string key)
	{
		// The key is ignored; only the flag is set.
		m_Initialized = true;
	}

    private void InitializeAds()
    {
        m_Initialized = true;
    }

    public override void ShowBannerWithConfiguration(AVAdPositionConfiguration config)
    {
        SetBannerConfiguration(config);
        ShowBanner();
    }


    public override void ShowBanner()
    {
        if (!IsAdvertShowing())
        {
            if (!m_Initialized)
			{
				InitializeAds();
			}

            m_ShowingAdvert = true;
        }
    }


    public override void HideBanner()
    {
        // Hiding a banner that is not showing does nothing, and neither does showing one twice.
        if (IsAdvertShowing())
        {
            if (!m_Initialized)
			{
				InitializeAds();
			}

            m_ShowingAdvert = false;
        }
    }

	public override float GetAdvertHeight()
	{
		return 200;
	}

	public override void CreateAdMobInterstitials(){}	
	public override bool IsAdMobInterstitialReady()
    {
        return false;
    }
    
	public override void ShowAbMobIntersitial(){}
}
