/*
 * Supplies do-nothing ads for builds that target neither Android nor iPhone, as the AdMob
 * singleton chooses; banners never show and report zero height, and interstitials are never ready.
 */
using UnityEngine;

public class AVAdMobManagerMac : AVAdMobManager
{
    #region implemented abstract members of AVAdMobManager

    public override void ShowBanner ()
    {
    }

    public override void HideBanner ()
    {
    }

    public override void CreateAdMobInterstitials ()
    {
    }

    public override bool IsAdMobInterstitialReady ()
    {
        return false;
    }

    public override void ShowAbMobIntersitial ()
    {
    }

    public override float GetAdvertHeight ()
    {
        return 0;
    }

    public override void OnStart ()
    {
    }

    public override void OnStartWithKey (string key)
    {
    }

    #endregion
}
