// Stand-in for the native Android plug-in: the ad networks, the market links and the local
// notifications. No network or device is here: a video plays at once and the plug-in's
// callbacks reach the game through GameObject.Find(...).SendMessage, as on the device.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public static class AVAndroidInterface
{
	static void Callback(string objectName, bool available, string zone)
	{
		GameObject receiver = GameObject.Find(objectName);
		if (receiver == null)
		{
			Debug.Log("Ads: no " + objectName + " to answer");
			return;
		}
		if (!available)
		{
			receiver.SendMessage("NoAdAvailable", zone);
			return;
		}
		Debug.Log("Ads: " + objectName + " plays a video" + (zone == "" ? "" : " for " + zone));
		receiver.SendMessage("VideoShown", zone);
		receiver.SendMessage("VideoComplete", zone);
		receiver.SendMessage("VideoDismissed", zone);
	}

	/// <summary>
	/// AdColony.
	/// </summary>
	public static class Videos
	{
		static List<string> s_Zones;

		public static void SetUp(string appId, string zoneIds)
		{
			s_Zones = new List<string>(zoneIds.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
		}

		public static void ShowVideo(string zoneId)
		{
			Callback("AVAdColonyManager", IsVideoAvailable(zoneId), zoneId);
		}

		public static bool IsVideoAvailable(string zoneId)
		{
			return s_Zones != null && s_Zones.Contains(zoneId);
		}
	}

	public static class HeyZap
	{
		static bool s_SetUp;

		public static void SetUp(string publisherId)
		{
			s_SetUp = true;
		}

		public static void ShowVideo()
		{
			Callback("AVHeyZapManager", IsVideoAvailable(), "");
		}

		public static bool IsVideoAvailable()
		{
			return s_SetUp;
		}
	}

	public static class UnityAds
	{
		static bool s_SetUp;

		public static void SetUp(string gameId)
		{
			s_SetUp = true;
		}

		public static void ShowVideo(string zoneId)
		{
			Callback("AVUnityAdsManager", IsVideoAvailable(zoneId), zoneId);
		}

		public static bool IsVideoAvailable(string zoneId)
		{
			return s_SetUp;
		}
	}

	public static class HouseAds
	{
		public static void ShowAppLinkInMarketPlaceWithReferral(string url, string referralName, string slotId)
		{
			Debug.Log("Market: open " + url + " (referral " + referralName + ", slot " + slotId + ")");
		}

		public static void ShowMoreGamesInMarketPlace()
		{
			Debug.Log("Market: open more games");
		}
	}

	public static class Notification
	{
		public struct Scheduled
		{
			public int Id;
			public int Time;
			public string Title;
			public string Text;
		}

		/// <summary>
		/// The notifications waiting on the device, in the order they were scheduled.
		/// </summary>
		public static readonly List<Scheduled> Pending = new List<Scheduled>();

		/// <summary>
		/// Host side: the text of the notification the app was opened from, "" when none.
		/// </summary>
		public static string OpenedFrom = "";

		public static string GetNotificationString()
		{
			return OpenedFrom;
		}

		public static void ClearNotifications()
		{
			Pending.Clear();
		}

		public static void StartNotification(int unixTimeSeconds, string title, string contents, int id)
		{
			Pending.RemoveAll(n => n.Id == id);
			Pending.Add(new Scheduled { Id = id, Time = unixTimeSeconds, Title = title, Text = contents });
			Debug.Log("Notification " + id + " at " + DateTimeOffset.FromUnixTimeSeconds(unixTimeSeconds).LocalDateTime.ToString("ddd yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + ": " + title + " - " + contents);
		}
	}
}
