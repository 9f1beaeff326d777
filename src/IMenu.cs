using UnityEngine;

/// <summary>
/// A panel of the menu stack. Show puts it on screen; NMenuManager hides it again.
/// </summary>
public class IMenu : MonoBehaviour
{
	bool m_Showing;

	public virtual void Show()
	{
		m_Showing = true;
		gameObject.SetActive(true);
	}

	public virtual void Hide()
	{
		m_Showing = false;
		gameObject.SetActive(false);
	}

	public virtual void OnBackButtonPressed()
	{
		NMenuManager.Manager.PopMenu();
	}

	public bool IsPanelShowing()
	{
		return m_Showing;
	}
}

/// <summary>
/// The shop; InAppFrom names the screen it was opened from, for the purchase analytics.
/// </summary>
public class MenuShop : IMenu
{
	public static string InAppFrom = "";

	/// <summary>
	/// 1 for gems, 2 for coins.
	/// </summary>
	public int Tab;
}

/// <summary>
/// The in-run screen.
/// </summary>
public class MenuPlay : IMenu
{
	public static PowerupFillBar PowerupFill = new PowerupFillBar();
}

/// <summary>
/// The bars that show how long each active powerup lasts.
/// </summary>
public class PowerupFillBar
{
	public float Magnet;
	public float ScoreMultiplier;
	public float DoubleJump;

	public void Reset()
	{
		Magnet = 0;
		ScoreMultiplier = 0;
		DoubleJump = 0;
	}
}

/// <summary>
/// The rank panel: the rank's name and a bar of the stars earned in it.
/// </summary>
public class MenuMissionComplete : IMenu
{
	public tk2dTextMesh RankName;
	public tk2dTextMesh StarsText;
	public tk2dSprite StarsBar;

	public void SetBarExternal()
	{
		Mission.Rank rank = Mission.Ranks[Mission.CurrentRank];
		RankName.text = rank.Name;
		StarsText.text = Mission.StarsInRank + "/" + rank.StarsInLevel;
		StarsBar.scale = new Vector3((float)Mission.StarsInRank / rank.StarsInLevel, 1, 1);
	}
}
