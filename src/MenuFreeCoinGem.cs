/*
 * Free-rewards menu that shows the gem and coin balances. It offers coins for a Facebook like, a
 * Twitter follow or a rewarded video, and links to the coin and gem shop pages. Show refreshes the
 * balances and reward labels, and hides each social offer whose PlayerData flag is 1. Each social
 * handler calls a static Java method, sets its flag, adds 750 to GameData.CoinsToSpend, copies the
 * total into PlayerData.Coins and hides its offer. Video rewards arrive through the ads manager's
 * OnVideoWatched event, which is subscribed in Start and removed in OnDestroy.
 */
using UnityEngine;
using System.Collections;
using AVUtils;

public class MenuFreeCoinGem : IMenu
{
	public tk2dUIItem Back;

	public tk2dUIItem GemsCoins;
	public tk2dUIItem WatchVideo;
	public tk2dUIItem LikeFacebook;
    public tk2dUIItem LikeTwitter;
    public tk2dUIItem Coins;
    public tk2dUIItem Gems;

    public tk2dTextMesh CurrentGems;
    public tk2dTextMesh CurrentCoins;

    public tk2dTextMesh FacebookRewardFront;
	public tk2dTextMesh FacebookRewardBack;
    public tk2dTextMesh TwitterRewardFront;
    public tk2dTextMesh TwitterRewardBack;
	public tk2dTextMesh VideoAdRewardFront;
	public tk2dTextMesh VideoAdRewardBack;

    public GameObject FacebookHolder;
    public GameObject TwitterHolder;
    public GameObject VideoAdHolder;

	/// <summary>
	/// Guards the navigation handlers against re-entry. AnimatedHide here clears it before running
	/// its action, so it is only true inside that one synchronous step.
	/// </summary>
	private bool m_Animating = false;
	
    void Start ()
	{
		Back.OnClick += BackButtonOnClick;

		GemsCoins.OnClick += GemCoinsOnClick;
		WatchVideo.OnClick += WatchVideoOnClick;
		LikeFacebook.OnClick += LikeFacebookOnClick;
	    LikeTwitter.OnClick += LikeTwitterOnClick;
        Coins.OnClick += CoinsOnClick;
        Gems.OnClick += GemsOnClick;

        // The matching removal in OnDestroy keeps the ads manager from calling into a destroyed
        // menu.
        AVUnityAdsManager.Instance.OnVideoWatched += VideoShown;
	}

    private void OnDestroy()
    {
        AVUnityAdsManager.Instance.OnVideoWatched -= VideoShown;
    }

	public override void Show ()
	{
		base.Show();
        CurrentGems.text = GameData.GemsToSpend.ToString("N0");
        CurrentCoins.text = GameData.CoinsToSpend.ToString("N0");
        // The label shows the same fixed 750 that the like handlers add.
        FacebookRewardFront.text = "Get " + 750;
		FacebookRewardBack.text = FacebookRewardFront.text;
	    TwitterRewardFront.text = "Get " + 750;
	    TwitterRewardBack.text = TwitterRewardFront.text;
        VideoAdRewardFront.text = "Get " + GameData.FreeVideoReward;
	    VideoAdRewardBack.text = VideoAdRewardFront.text;

        // A flag of 1 means the reward was already taken; any other value shows the offer.
        if (PlayerData.FacebookLiked == 1)
        {
            FacebookHolder.SetActive(false);
        }
        else
        {
            FacebookHolder.SetActive(true);
        }

	    if (PlayerData.TwitterLiked == 1)
	    {
	        TwitterHolder.SetActive(false);
	    }
	    else
	    {
	        TwitterHolder.SetActive(true);
	    }
	}

	void Update ()
	{
	}

	/// <summary>
	/// Runs finishAction at once on the first step, with no delay. The yield break only makes the
	/// method a coroutine that StartCoroutine can run.
	/// </summary>
	private IEnumerator AnimatedHide (System.Action finishAction)
	{
		m_Animating = true;
		
		m_Animating = false;

		finishAction();

		yield break;
	}

	public override void OnBackButtonPressed ()
	{
		BackButtonOnClick();
	}

	private void BackButtonOnClick ()
	{
		if (!m_Animating)
		{
			StartCoroutine(AnimatedHide(delegate()
				{
					NMenuManager.Manager.PopMenu();

					GameAudioController.PlayMenuForward();
				}));
		}
	}

	private void WatchVideoOnClick ()
	{
        AVUnityAdsManager.Instance.ShowVideo("rewardedVideoZone");
	}

	private void LikeFacebookOnClick ()
	{
	    AndroidJavaClass jc = new AndroidJavaClass("com.gamemenu.engine.SDK");
	    jc.CallStatic("onShowMore");

        // The flag is set before the coins are added, so the next Show hides this offer.
        PlayerData.FacebookLiked = 1;

		CurrentGems.text = GameData.GemsToSpend.ToString("N0");
	    CurrentCoins.text = GameData.CoinsToSpend.ToString("N0");
        // Example: 1,200 coins become 1,950. The sum is then copied into PlayerData.Coins so the
        // stored balance matches the spendable one.
        GameData.CoinsToSpend = GameData.CoinsToSpend + 750;
	    PlayerData.Coins = GameData.CoinsToSpend;
        CurrentGems.text = GameData.GemsToSpend.ToString("N0");
        CurrentCoins.text = GameData.CoinsToSpend.ToString("N0");
	    FacebookHolder.SetActive(false);
    }

    private void LikeTwitterOnClick()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.gamemenu.engine.SDK");
        jc.CallStatic("onShowMore");

        PlayerData.TwitterLiked = 1;

        GameData.CoinsToSpend = GameData.CoinsToSpend + 750;
        PlayerData.Coins = GameData.CoinsToSpend;
        CurrentGems.text = GameData.GemsToSpend.ToString("N0");
        CurrentCoins.text = GameData.CoinsToSpend.ToString("N0");
        TwitterHolder.SetActive(false);
    }

    private void GemCoinsOnClick ()
    {

	}
    private void CoinsOnClick()
    {
        if (!m_Animating)
        {
            StartCoroutine(AnimatedHide(delegate ()
            {
                // Opens the shop with page argument 2 for coins; GemsOnClick passes 1 for gems.
                NMenuManager.Manager.DisplayShopMenu(2, "Free Coin Gem");
            }));
        }
    }

    private void GemsOnClick()
    {
        if (!m_Animating)
        {
            StartCoroutine(AnimatedHide(delegate ()
            {
                NMenuManager.Manager.DisplayShopMenu(1, "Free Coin Gem");
            }));
        }
    }

    private void VideoShown(string watched)
    {
        // Both video zone names pay the same FreeVideoReward; any other zone id is ignored.
        if (watched == "rewardedVideoZoneEoL" || watched == "rewardedVideoZone")
        {
            // If another dialog is already showing, no message box appears, but the coins are
            // still credited below.
            if (!AVMsgBox.IsShowingDialog())
            {
                AVMsgBox.Show("Reward ", "You earned " + GameData.FreeVideoReward + " coins!", AVMsgBoxType.OK, delegate (AVMsgBoxResponse response)
                {
                });
            }

            GameData.CoinsToSpend += GameData.FreeVideoReward;

            PlayerData.Coins = GameData.CoinsToSpend;

            CurrentGems.text = GameData.GemsToSpend.ToString("N0");
            CurrentCoins.text = GameData.CoinsToSpend.ToString("N0");
        }
    }
}
