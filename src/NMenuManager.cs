using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the stack of menus: the top one is on screen, the others are hidden below it.
/// </summary>
public class NMenuManager : MonoBehaviour
{
	public static NMenuManager Manager { get; private set; }

	public MenuCharacterSelect m_CharacterSelect;
	public MenuFacebookPopup m_FacebookPopup;
	public MenuFreeCoinGem m_FreeCoinGem;
	public MenuFreeGemToEarn m_FreeGemToEarn;
	public MenuFreeGemsInfoPanel m_FreeGemsInfoPanel;
	public MenuFreeGemsRoll m_FreeGemsRoll;
	public MenuShop m_Shop;
	public IMenu m_HighScore;
	public IMenu m_Death;
	public MenuPlay m_Play;
	public MenuMissionComplete m_MissionComplete;
	public tk2dTextMesh m_Notification;
	public GameObject m_DeathRocketTilt;

	readonly List<IMenu> m_Stack = new List<IMenu>();

	void Awake()
	{
		Manager = this;
		foreach (IMenu menu in GetComponentsInChildren<IMenu>())
		{
			menu.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// The device's back key (Escape in Unity) goes to the menu on top.
	/// </summary>
	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape) && TopMenu != null)
		{
			TopMenu.OnBackButtonPressed();
		}
	}

	public IMenu TopMenu
	{
		get { return m_Stack.Count > 0 ? m_Stack[m_Stack.Count - 1] : null; }
	}

	public void PushMenu(IMenu menu)
	{
		if (TopMenu != null)
		{
			TopMenu.Hide();
		}
		m_Stack.Add(menu);
		menu.Show();
	}

	public void PopMenu()
	{
		if (TopMenu == null)
		{
			return;
		}
		TopMenu.Hide();
		m_Stack.RemoveAt(m_Stack.Count - 1);
		if (TopMenu != null)
		{
			TopMenu.Show();
		}
	}

	/// <summary>
	/// Opens the shop on a tab, 1 for gems or 2 for coins, noting which screen opened it.
	/// </summary>
	public void DisplayShopMenu(int tab, string from)
	{
		MenuShop.InAppFrom = from;
		m_Shop.Tab = tab;
		PushMenu(m_Shop);
	}

	public void DisplayMenuHighScore()
	{
		PushMenu(m_HighScore);
	}

	public void OnDeathMenuShow()
	{
		PushMenu(m_Death);
	}

	/// <summary>
	/// Clears the menus away and opens the in-run screen.
	/// </summary>
	public void ResetPlay()
	{
		while (TopMenu != null)
		{
			TopMenu.Hide();
			m_Stack.RemoveAt(m_Stack.Count - 1);
		}
		PushMenu(m_Play);
	}

	public void HideDeathRocketTilt()
	{
		m_DeathRocketTilt.SetActive(false);
	}

	public void SendNotification(string title, string message)
	{
		m_Notification.text = title + ": " + message;
		Debug.Log("Notice: " + m_Notification.text);
	}
}
