using System.Collections.Generic;
using System.Threading;
using UnityEngine;
using Xunit;

public class AdvertTests : GameTest
{
	[Fact]
	public void RewardedVideosReportTheWatchedZone()
	{
		List<string> watched = new List<string>();
		int shown = 0, dismissed = 0;
		// All three providers feed one list, so the expected order below is the order of the
		// ShowVideo calls. The shown and dismissed counts come from the Unity Ads instance alone.
		AVUnityAdsManager.Instance.OnVideoWatched += watched.Add;
		AVUnityAdsManager.Instance.OnVideoShown += () => shown++;
		AVUnityAdsManager.Instance.OnVideoDismissed += () => dismissed++;
		AVHeyZapManager.Instance.OnVideoWatched += watched.Add;
		AVAdColonyManager.Instance.OnVideoWatched += watched.Add;

		Assert.True(AVUnityAdsManager.Instance.VideoAvailable("rewardedVideoZone"));
		AVUnityAdsManager.Instance.ShowVideo("rewardedVideoZone");
		AVHeyZapManager.Instance.ShowVideo("rewardedVideoZoneGem");
		Assert.True(AVAdColonyManager.Instance.VideoAvailable(2));
		AVAdColonyManager.Instance.ShowVideo(2);

		// The AdColony video is reported by the zone-id string "ANDROID_ADCOLONY_ZONE_ID", not by
		// the number 2 passed to ShowVideo.
		Assert.Equal(new[] { "rewardedVideoZone", "rewardedVideoZoneGem", "ANDROID_ADCOLONY_ZONE_ID" }, watched);
		Assert.Equal(1, shown);
		Assert.Equal(1, dismissed);
		Assert.False(AVMsgBox.IsShowingDialog());
	}

	[Fact]
	public void AnEmptyAdColonyZoneHasNoVideo()
	{
		List<string> watched = new List<string>();
		AVAdColonyManager.Instance.OnVideoWatched += watched.Add;

		// Zone 0 has no video on this instance, so ShowVideo must report nothing. Instead it must
		// open a dialog and log the "No Video Available" text.
		Assert.False(AVAdColonyManager.Instance.VideoAvailable(0));
		AVAdColonyManager.Instance.ShowVideo(0);

		Assert.Empty(watched);
		Assert.True(AVMsgBox.IsShowingDialog());
		Assert.Contains("Video Advert - No Video Available", Log);
	}

	[Fact]
	public void EditorVideosReportAtTheEndOfTheFrame()
	{
		List<string> watched = new List<string>();
		// These are fresh editor subclasses, not the shared Instance objects used above. They
		// report only after a frame has run, which is why the list is still empty before
		// Frames(1).
		AVUnityAdsManager unityAds = new GameObject().AddComponent<AVUnityAdsEditor>();
		AVHeyZapManager heyZap = new GameObject().AddComponent<AVHeyZapManagerEditor>();
		AVAdColonyManager adColony = new GameObject().AddComponent<AVAdColonyManagerEditor>();
		unityAds.OnVideoWatched += watched.Add;
		heyZap.OnVideoWatched += watched.Add;
		adColony.OnVideoWatched += watched.Add;

		unityAds.ShowVideo("rewardedVideoZoneEoL");
		heyZap.ShowVideo("rewardedVideoZone");
		adColony.ShowVideo(0);
		Assert.Empty(watched);
		Frames(1);

		// The AdColony editor reports zone 0 under the name "Resurrection".
		Assert.Equal(new[] { "rewardedVideoZoneEoL", "rewardedVideoZone", "Resurrection" }, watched);
	}

	[Fact]
	public void AdMobBannerOnAndroid()
	{
		AVAdMobManager adMob = AVAdMobManager.Instance;
		Assert.IsType<AVAdMobManagerAndroid>(adMob);
		Assert.False(adMob.IsAdvertShowing());

		adMob.ShowBannerWithConfiguration(AVAdPositionConfiguration.eAdConfigBottomCenter);
		Assert.True(adMob.IsAdvertShowing());
		adMob.HideBanner();
		Assert.False(adMob.IsAdvertShowing());

		Assert.Equal(200, adMob.GetAdvertHeight());
		adMob.CreateAdMobInterstitials();
		Assert.False(adMob.IsAdMobInterstitialReady());
	}

	[Fact]
	public void HouseAdvertsOpenTheStore()
	{
		new AVHouseAd { adURL = "http://store.example/app", slotId = "menu-2" }.AdvertPressed();
		AVHouseAdInterface.OpenMoreGamesPage();

		// The expected log line is built from AVAppConstants.appReferralName, so it follows
		// whatever that constant holds.
		Assert.Contains("Market: open http://store.example/app (referral " + AVAppConstants.appReferralName + ", slot menu-2)", Log);
		Assert.Contains("Market: open more games", Log);
	}

	[Fact]
	public void FpsCounterShowsTheRateInTheLowerLeftCorner()
	{
		Screen.width = 1280;
		Screen.height = 720;
		GameObject label = new GameObject("FPS");
		// AddComponent wakes a behaviour only when its object is active in the hierarchy. Keeping
		// the label inactive until both components exist means neither is woken before the other
		// has been added.
		label.SetActive(false);
		tk2dTextMesh text = label.AddComponent<tk2dTextMesh>();
		FPSCounter counter = label.AddComponent<FPSCounter>();
		label.SetActive(true);

		// Frames that really take 50 ms each: the rate is measured, not the 60 of the game step.
		for (int i = 0; i < 31; i++)
		{
			Thread.Sleep(50);
			Frames(1);
		}

		// 31 sleeps of 50 ms each give a real rate near 20. Any value from 1 to 59 is accepted,
		// which separates it from the fixed 60 of the game step.
		Assert.Equal("FPS: " + counter.FramesPerSec, text.text);
		Assert.InRange(counter.FramesPerSec, 1, 59);
		// -6.4 and -3.6 equal half the screen width and height divided by 100: 1280/2/100 and
		// 720/2/100. Vector3 equality allows a 1e-5 distance, so float rounding of these values
		// still passes.
		Assert.Equal(new Vector3(-6.4f, -3.6f, 0), label.transform.position);
	}

	[Fact]
	public void ProfilerLogsItsNameAndTime()
	{
		new AVStopWatchProfiler("Load tiles").Stop();

		// The pattern allows an exponent such as 3.1E-05, since a stop right after the start can
		// take a tiny fraction of a millisecond.
		Assert.Matches(@"Profiler Stopping \[Load tiles\]: [0-9.E-]+ ms", Log);
	}
}
