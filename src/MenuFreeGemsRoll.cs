/*
 * Menu that grants a random gem reward as soon as it is shown. Show rolls 0–99 against a
 * 10/15/20/1000 gem table (40/40/19/1 percent), adds the result to GemsToSpend and
 * PlayerData.Gems, then blocks input for 0.3 s. The confirm button, when no animation runs and the
 * timer is zero, stores the claim time, saves, waits 0.3 s and pops the menu.
 */
using UnityEngine;
using System;
using System.Collections;
using AVUtils;

public class MenuFreeGemsRoll : IMenu
{
	private bool m_Animating = false;

    private int m_CurrentTimerValue;

	public ButtonEventHandler ButtonGetFreeGems;
    public tk2dUIItem BackButtonFront;
    public tk2dUIItem BackButtonBack;

    public void Awake()
    {
    }

	private void Start ()
	{
        ButtonGetFreeGems.onTouchUpInside += delegate(object sender, EventArgs e)
        {
            // The gems were already added in Show, so this step only stores the claim time and
            // closes the menu.
            if (!m_Animating && m_CurrentTimerValue == 0)
            {
                GameData.SetLastFreeGemReward(DateTime.Now);

                PlayerData.SaveAll();

                GameAudioController.PlayMenuBack();

                StartCoroutine(AnimatedHide(delegate ()
                {
                    NMenuManager.Manager.PopMenu();
                }));
            }
        };
	}

	public override void Show ()
	{
		base.Show();

	    // Every call to Show rolls and credits gems again, before the player presses anything.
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
        }

        // Mirrors the updated GemsToSpend into PlayerData.Gems; saving happens only when the
        // button is pressed.
        PlayerData.Gems = GameData.GemsToSpend;

        StartCoroutine(AnimatedShow());
	}

	private IEnumerator AnimatedShow ()
	{
		m_Animating = true;
		
        yield return new WaitForSeconds(0.3f);

		m_Animating = false;
	}
	
	private IEnumerator AnimatedHide (Action finishAction)
	{
		m_Animating = true;

        yield return new WaitForSeconds(0.3f);

        finishAction();

        m_Animating = false;
	}
	
    public override void OnBackButtonPressed ()
	{
	}
}
