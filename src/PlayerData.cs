/*
 * Keeps the player's saved state in PlayerPrefs, each property reading and writing its own key,
 * with 0 or false when the key was never written. Booleans are stored as 1 or 0. The secure pair
 * stores a value beside a check under key + "_check", and reading recomputes that check, so a
 * value written with SetIntSecure must be read with GetIntSecure, and a value written by a plain
 * setter reads back as 0 there.
 */
using System.Globalization;
using UnityEngine;

/// <summary>
/// The player's saved state. Each property reads and writes PlayerPrefs under its own key;
/// SaveAll writes them to disk.
/// </summary>
public static class PlayerData
{
	public static int Gems
	{
		get { return PlayerPrefs.GetInt("Gems", 0); }
		set { PlayerPrefs.SetInt("Gems", value); }
	}

	public static int Coins
	{
		get { return PlayerPrefs.GetInt("Coins", 0); }
		set { PlayerPrefs.SetInt("Coins", value); }
	}

	public static int Helmet
	{
		get { return PlayerPrefs.GetInt("Helmet", 0); }
		set { PlayerPrefs.SetInt("Helmet", value); }
	}

	public static int FacebookLiked
	{
		get { return PlayerPrefs.GetInt("FacebookLiked", 0); }
		set { PlayerPrefs.SetInt("FacebookLiked", value); }
	}

	public static int TwitterLiked
	{
		get { return PlayerPrefs.GetInt("TwitterLiked", 0); }
		set { PlayerPrefs.SetInt("TwitterLiked", value); }
	}

	public static int SignedInToFacebook
	{
		get { return PlayerPrefs.GetInt("SignedInToFacebook", 0); }
		set { PlayerPrefs.SetInt("SignedInToFacebook", value); }
	}

	public static int CharacterSelected
	{
		get { return PlayerPrefs.GetInt("CharacterSelected", 0); }
		set { PlayerPrefs.SetInt("CharacterSelected", value); }
	}

	public static int BikeSelected
	{
		get { return PlayerPrefs.GetInt("BikeSelected", 0); }
		set { PlayerPrefs.SetInt("BikeSelected", value); }
	}

	public static int GliderSelected
	{
		get { return PlayerPrefs.GetInt("GliderSelected", 0); }
		set { PlayerPrefs.SetInt("GliderSelected", value); }
	}

	public static bool ShowingNewMissionTag
	{
		get { return PlayerPrefs.GetInt("ShowingNewMissionTag", 0) == 1; }
		// Any stored number other than 1, such as 2 from an outside edit, reads as false.
		set { PlayerPrefs.SetInt("ShowingNewMissionTag", value ? 1 : 0); }
	}

	public static bool CompletedTutorial
	{
		get { return PlayerPrefs.GetInt("CompletedTutorial", 0) == 1; }
		set { PlayerPrefs.SetInt("CompletedTutorial", value ? 1 : 0); }
	}

	public static bool PlayedBefore
	{
		get { return PlayerPrefs.GetInt("PlayedBefore", 0) == 1; }
		set { PlayerPrefs.SetInt("PlayedBefore", value ? 1 : 0); }
	}

	public static int NumTimesPlayed
	{
		get { return PlayerPrefs.GetInt("NumTimesPlayed", 0); }
		set { PlayerPrefs.SetInt("NumTimesPlayed", value); }
	}

	public static int RunsDone
	{
		get { return PlayerPrefs.GetInt("RunsDone", 0); }
		set { PlayerPrefs.SetInt("RunsDone", value); }
	}

	/// <summary>
	/// The colour the menus' effects are tinted with.
	/// </summary>
	public static Color GameColour
	{
		// Fixed, not saved: the same colour on every read.
		get { return new Color(1f, 0.55f, 0f); }
	}

	public static void SaveAll()
	{
		// No setter calls this, so callers choose when the writes are flushed.
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Stores the value with a check value derived from key and value, so an edit made outside the
	/// game reads back as 0.
	/// </summary>
	public static void SetIntSecure(string key, int value)
	{
		PlayerPrefs.SetInt(key, value);
		PlayerPrefs.SetInt(key + "_check", Check(key, value));
	}

	public static int GetIntSecure(string key)
	{
		int value = PlayerPrefs.GetInt(key, 0);
		// HasKey makes a key never written read 0 outright, without relying on how the default
		// check compares.
		if (!PlayerPrefs.HasKey(key) || PlayerPrefs.GetInt(key + "_check", 0) != Check(key, value))
		{
			return 0;
		}
		return value;
	}

	public static void SetBoolSecure(string key, bool value)
	{
		SetIntSecure(key, value ? 1 : 0);
	}

	public static bool GetBoolSecure(string key)
	{
		return GetIntSecure(key) == 1;
	}

	/// <summary>
	/// FNV-1a over the key and the value.
	/// </summary>
	static int Check(string key, int value)
	{
		uint hash = 2166136261;
		// The invariant culture keeps the check the same on devices with different number formats.
		foreach (char c in key + "=" + value.ToString(CultureInfo.InvariantCulture))
		{
			// The multiplication overflows uint on purpose; the hash depends on it wrapping.
			hash = (hash ^ c) * 16777619;
		}
		// The cast may give a negative int, which PlayerPrefs stores like any other.
		return (int)hash;
	}
}
