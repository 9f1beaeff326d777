/*
 * Free gem menu with a cooldown. Show refreshes the gem label and the timer, and randomly shows
 * the lucky holder. The claim button works only when the timer is 0: it rolls the reward, stores
 * DateTime.Now as the last claim, recomputes the timer and saves. UpdateFreeGemButton reads the
 * remaining seconds from GameData and starts a once-per-second InvokeRepeating countdown in
 * UpdateTimer, which shows "FREE!" when it reaches zero. A watched rewarded video adds coins, and
 * Back waits 0.25 s before popping the menu.
 */
using UnityEngine;
using System;
using System.Collections;
using AVUtils;
using Random = UnityEngine.Random;

public class MenuFreeGemToEarn : IMenu
{
	private bool m_Animating = false;

    /// <summary>
    /// Remaining cooldown in seconds, counted down once per second by UpdateTimer; 0 means a claim
    /// is available.
    /// </summary>
    private int m_CurrentTimerValue;
    /// <summary>
    /// Tracks whether the repeating invoke is running, so repeated UpdateFreeGemButton calls never
    /// stack a second countdown.
    /// </summary>
    private bool m_IsTimerActive;

	public GameObject ScaleParent;

    public tk2dUIItem ButtonGetFreeGems;
    public tk2dUIItem BackButtonFront;
    public tk2dUIItem BackButtonBack;
    public tk2dTextMesh CurrentGems;
    public tk2dTextMesh CurrentCoins;
    public tk2dTextMesh Timer;
    public PlasmaBatch More;
    public PlasmaBatch WatchVideo;
    public PlasmaBatch Daily;
    public PlasmaBatch LikeFacebook;
    public PlasmaBatch BuyItems;
    public PlasmaBatch Lucky;
    public GameObject LuckyHolder;

    public void Awake()
    {
        // Tints every button with the saved game colour in Awake, before Start and Show run.
        More.Col = PlayerData.GameColour;
        WatchVideo.Col = PlayerData.GameColour;
        Daily.Col = PlayerData.GameColour;
        Lucky.Col = PlayerData.GameColour;
        LikeFacebook.Col = PlayerData.GameColour;
        BuyItems.Col = PlayerData.GameColour;
    }

	private void Start ()
	{
        // Subscribes in Start and unsubscribes in OnDestroy, so only live instances get video
        // events.
        AVUnityAdsManager.Instance.OnVideoWatched += VideoShown;

        ButtonGetFreeGems.OnClick += delegate()
        {
            if (!m_Animating && m_CurrentTimerValue == 0)
            {
                RollWheel();

                // The claim time is stored after the roll. UpdateFreeGemButton then reads the new
                // cooldown from GameData, so the timer replaces "FREE!" at once.
                GameData.SetLastFreeGemReward(DateTime.Now);
                UpdateFreeGemButton();

                PlayerData.SaveAll();

                GameAudioController.PlayMenuBack();
            }
        };
        BackButtonFront.OnClick += BackButtonOnClick;
        BackButtonBack.OnClick += BackButtonOnClick;
	}

    private void OnEnable()
    {
        // Refreshes the cooldown from GameData each time the object is enabled, so the label
        // matches the stored claim time.
        UpdateFreeGemButton();
    }

    public override void Show ()
	{
		base.Show();

        CurrentGems.text = GameData.GemsToSpend.ToString("N0");

        UpdateFreeGemButton();

        // Range(0, 100) under 40 shows the lucky holder about 40% of the time; else it is hidden.
        if (UnityEngine.Random.Range(0, 100) < 40)
        {
            LuckyHolder.SetActive(true);
        }
        else
        {
            LuckyHolder.SetActive(false);
        }
    }

    private void OnDestroy()
    {
        AVUnityAdsManager.Instance.OnVideoWatched -= VideoShown;
    }

    private void VideoShown(string watched)
    {
        if (watched == "rewardedVideoZoneEoL" || watched == "rewardedVideoZone")
        {
            if (!AVMsgBox.IsShowingDialog())
            {
                AVMsgBox.Show("Reward ", "You earned " + GameData.FreeVideoReward + " coins!", AVMsgBoxType.OK, delegate(AVMsgBoxResponse response)
                {
                });
            }

            // The coins go into both GameData and PlayerData, but this handler, unlike the free
            // coin menu's, does not refresh any label.
            GameData.CoinsToSpend += GameData.FreeVideoReward;

            PlayerData.Coins = GameData.CoinsToSpend;
        }
    }

    /// <summary>
    /// A zero cooldown cancels any running countdown and shows "FREE!". Otherwise the formatted
    /// time is shown, and the repeating invoke starts only if it is not already active.
    /// </summary>
    private void UpdateFreeGemButton ()
	{
		GameData.UpdateFreeGemReward();

        m_CurrentTimerValue = GameData.FreeGemRewardTimer;

        if (m_CurrentTimerValue == 0)
        {
            Timer.text = "FREE!";
            CancelInvoke("UpdateTimer");
            m_IsTimerActive = false;
        }
        else
        {
            Timer.text = GameData.GetTimeFormatForTimer(m_CurrentTimerValue);

            if (!m_IsTimerActive)
            {
                m_IsTimerActive = true;
                InvokeRepeating("UpdateTimer", 1, 1);
            }
        }
    }

    void UpdateTimer()
    {
        m_CurrentTimerValue--;

        Timer.text = GameData.GetTimeFormatForTimer(m_CurrentTimerValue);

        // Using <= 0 rather than == 0 also stops the countdown if the value is already below zero.
        if (m_CurrentTimerValue <= 0)
        {
            CancelInvoke("UpdateTimer");
            m_IsTimerActive = false;
            Timer.text = "FREE!";
        }
    }

    /// <summary>
    /// Reward table for Range(0, 100), whose upper bound is excluded. Rolls 0–39 give 10 gems
    /// (40%), 40–79 give 15 (40%), 80–98 give 20 (19%), and 99 gives 1000 (1%) with a sound.
    /// Example: a roll of 85 gives 20.
    /// </summary>
    private void RollWheel()
    {
        int roll = UnityEngine.Random.Range(0, 100);
        if (roll < 40)
        {
            GameData.FreeGemRewardRoll = 10;
            GameData.GemsToSpend += 10;
        }
        else if (roll < 80)
        {
            GameData.FreeGemRewardRoll = 15;
            GameData.GemsToSpend += 15;
        }
        else if (roll < 99)
        {
            GameData.FreeGemRewardRoll = 20;
            GameData.GemsToSpend += 20;
        }
        else
        {
            GameData.FreeGemRewardRoll = 1000;
            GameData.GemsToSpend += 1000;
            GameAudioController.PlayLuckyGemWin();
        }

        Lucky.gameObject.SetActive(false);

        // Copies the new gem total into PlayerData; the click handler saves it right after.
        PlayerData.Gems = GameData.GemsToSpend;

        CurrentGems.text = GameData.GemsToSpend.ToString("N0");
    }

    /// <summary>
    /// Waits 0.25 s before the action. m_Animating is cleared only after the action runs, so clicks
    /// are blocked for the whole delay.
    /// </summary>
    private IEnumerator AnimatedHide (Action finishAction)
	{
		m_Animating = true;
	    
        yield return new WaitForSeconds(0.25f);

        finishAction();
		
		m_Animating = false;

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
			StartCoroutine(AnimatedHide(delegate ()
			{
				NMenuManager.Manager.PopMenu();
			}));
		}
	}
}
