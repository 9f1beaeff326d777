// Stand-ins for the outside services: analytics, Facebook and Game Center sign-in. None of
// them is reachable here, so each logs what it is asked to do.
using System;
using UnityEngine;

public class GoogleAnalytics
{
	static GoogleAnalytics s_Instance;

	public static GoogleAnalytics Instance
	{
		get { return s_Instance ?? (s_Instance = new GoogleAnalytics()); }
	}

	public void LogEvent(string category, string action, string label, long value)
	{
		Debug.Log("Analytics: " + category + " / " + action + " / " + label + " / " + value);
	}
}

public static class AVGameCenterUnity
{
	public static void SignIn()
	{
		Debug.Log("Game Center: sign in");
	}
}

namespace AVSharedScripts
{
	/// <summary>
	/// Facebook sign-in: Login signs in at once and raises OnLoggedIn.
	/// </summary>
	public class AVFacebook
	{
		static AVFacebook s_Instance;
		bool m_LoggedIn;

		public static AVFacebook Instance
		{
			get { return s_Instance ?? (s_Instance = new AVFacebook()); }
		}

		public event Action OnLoggedIn;

		public void Login()
		{
			m_LoggedIn = true;
			Debug.Log("Facebook: logged in");
			if (OnLoggedIn != null)
				OnLoggedIn();
		}

		public bool IsLoggedIn()
		{
			return m_LoggedIn;
		}

		/// <summary>
		/// Host side: a new start of the app, signed out, with no handlers.
		/// </summary>
		public static void Reset()
		{
			s_Instance = null;
		}
	}
}
