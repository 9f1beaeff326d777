/*
 * Scale-animated popup that offers a Facebook login and, once closed, pops itself off the menu
 * stack and opens either the high-score menu or the death menu. Show sets Holder to zero scale and
 * tweens it up to full size. Closing tweens it back down to zero before the menu switch runs.
 * While a tween runs, isAnimating blocks another close.
 */
using UnityEngine;
using System.Collections;
using AVUtils;

public class MenuFacebookPopup : IMenu
{
	public tk2dUIItem CloseButton;
	public tk2dUIItem ConnectButton;
	public GameObject Holder;

	private bool isAnimating = false;

	private Vector3 startScale = new Vector3(1.0f, 1.0f, 1.0f);

	void Start ()
	{
		CloseButton.OnClick += BackButtonOnClick;
		ConnectButton.OnClick += ConnectButtonOnClick;

		// A successful login goes through the same close path as the close button, so the popup
		// dismisses itself after connecting.
		AVSharedScripts.AVFacebook.Instance.OnLoggedIn += BackButtonOnClick;
	}

	public override void Show ()
	{
		base.Show();

		ResetForAnimation();
		StartCoroutine(AnimatedShow());
	}

	private IEnumerator AnimatedShow ()
	{
		isAnimating = true;

		ResetForAnimation();

		TweenScale scaleTween = TweenScale.Begin(Holder, 0.3f, startScale);
		scaleTween.method = UITweener.Method.EaseOut;

		yield return new WaitForSeconds(0.3f);

		isAnimating = false;
	}
	
	private void ResetForAnimation ()
	{
		Holder.transform.localScale = Vector3.zero;
	}

	public IEnumerator AnimatedHide (System.Action finishAction)
	{
		isAnimating = true;

		TweenScale scaleTween = TweenScale.Begin(Holder, 0.3f, Vector3.zero);
		scaleTween.method = UITweener.Method.EaseOut;

		yield return new WaitForSeconds(0.3f);

		isAnimating = false;

		finishAction();
	}

	private void ConnectButtonOnClick ()
	{
		GoogleAnalytics.Instance.LogEvent("Facebook", "Login", "Facebook Popup", 1);
		AVSharedScripts.AVFacebook.Instance.Login();
	}

	private void BackButtonOnClick ()
	{
		// IsPanelShowing stops a login event from trying to close the popup while it is not on
		// screen.
		if (!isAnimating && IsPanelShowing ())
		{
			StartCoroutine(AnimatedHide(delegate()
				{
					NMenuManager.Manager.PopMenu();
					
					if (GameData.HitHighscore)
					{
						NMenuManager.Manager.DisplayMenuHighScore();
					}
					else
					{
						NMenuManager.Manager.OnDeathMenuShow();
					}
				}));
		}
	}

    public override void OnBackButtonPressed ()
	{
		BackButtonOnClick();
	}
}
