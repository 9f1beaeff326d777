/*
 * One-time gem award panel. Show scales ScaleParent from a quarter size up to full over 0.75 s. A
 * tap while no animation runs grants 5 gems, but only if the "AwardedSaveMe" preference is still
 * 0. The award first sets that preference to 1, then adds the gems to PlayerData, copies the total
 * into GameData.GemsToSpend, saves, and pops the menu.
 */
using UnityEngine;
using System;
using System.Collections;
using AVUtils;

public class MenuFreeGemsInfoPanel : IMenu
{
	private bool m_Animating = false;
	
	public GameObject ScaleParent;

	public ButtonEventHandler ButtonGetFreeGems;

	void Start ()
	{
        ButtonGetFreeGems.onTouchUpInside += ButtonGetFreeGemsOnClick;
	}
	
	private void ButtonGetFreeGemsOnClick (object sender, EventArgs e)
	{
		// Once the preference is 1, taps do nothing and the panel stays open.
		if (!m_Animating && PlayerPrefs.GetInt ("AwardedSaveMe", 0) == 0)
		{
            PlayerPrefs.SetInt("AwardedSaveMe", 1);
            PlayerData.Gems += 5;
            GameData.GemsToSpend = PlayerData.Gems;
            PlayerData.SaveAll();

            GameAudioController.PlayMenuBack();

            StartCoroutine(AnimatedHide(delegate ()
                {
                    NMenuManager.Manager.PopMenu();
                }));
		}
	}
	
	public override void Show ()
	{
		base.Show();

		StartCoroutine(AnimatedShow());
	}

	private IEnumerator AnimatedShow ()
	{
		m_Animating = true;
		
		ScaleParent.transform.localScale = new Vector3(0.25f, 0.25f, 0.25f);
		
		TweenScale scaleTween = TweenScale.Begin(ScaleParent, 0.75f, Vector3.one);
        scaleTween.method = UITweener.Method.EaseOut;

		yield return new WaitForSeconds(0.75f);

		m_Animating = false;
	}
	
	private IEnumerator AnimatedHide (Action finishAction)
	{
		m_Animating = true;

		finishAction();

		m_Animating = false;

		yield break;
	}

    private void BackButtonOnClick(object sender, EventArgs e)
    {
        ButtonGetFreeGemsOnClick(null, null);
    }
}
