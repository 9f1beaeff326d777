using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public enum GameState
{
	Menu,
	Playing
}

/// <summary>
/// State of the running session: the wallet being spent, the track being built and the run being
/// played. What must outlive the session is copied into PlayerData.
/// </summary>
public static class GameData
{
	const int FreeGemRewardSeconds = 24 * 60 * 60;

	public static int GemsToSpend { get; set; }
	public static int CoinsToSpend { get; set; }
	public static int HelmetQuantity { get; set; }

	/// <summary>
	/// Coins paid for watching a free video.
	/// </summary>
	public static int FreeVideoReward
	{
		get { return 100; }
	}

	/// <summary>
	/// Whole seconds until the next free gem roll, as worked out by UpdateFreeGemReward; 0 when it
	/// is due.
	/// </summary>
	public static int FreeGemRewardTimer { get; private set; }

	public static int FreeGemRewardRoll { get; set; }

	public static bool HitHighscore { get; set; }

	public static int CurrentCharacterCostume { get; set; }
	public static int CurrentBikeCostume { get; set; }
	public static int CurrentGliderCostume { get; set; }

	/// <summary>
	/// The rank multiplier, without the 2X powerup.
	/// </summary>
	public static int ScoreMultipluerNoDouble
	{
		get { return Mission.CurrentMultiplier + 1; }
	}

	public static stCell PlayerCurrentCell { get; set; }
	public static enCellSubTheme CurrentSubTheme { get; set; }
	public static enCellTheme CurrentTheme { get; set; }
	public static float ThemeChangeTimer { get; set; }
	public static bool SpawnFlightTiles { get; set; }
	public static bool SpawnFlightTiles2 { get; set; }
	public static bool SpawnBoostTiles { get; set; }
	public static float tileOffsetY { get; set; }

	/// <summary>
	/// Tiles waiting to be turned into cells, in riding order.
	/// </summary>
	public static List<AVTile> TileSpawnList { get; } = new List<AVTile>();

	public static GameState GameState { get; set; }
	public static bool IsPaused { get; set; }

	/// <summary>
	/// How much of the current cell the rider has covered, from 0 to 1.
	/// </summary>
	public static float PlayerTimer { get; set; }

	/// <summary>
	/// Cells a second.
	/// </summary>
	public static float PlayerRunSpeed { get; set; } = 0.4f;

	public static bool JustRun { get; set; }
	public static float DistanceThisRun { get; set; }

	/// <summary>
	/// Records when the free gem roll was claimed; the next one comes 24 hours later.
	/// </summary>
	public static void SetLastFreeGemReward(DateTime time)
	{
		PlayerPrefs.SetString("LastFreeGemReward", time.ToString("o", CultureInfo.InvariantCulture));
	}

	public static void UpdateFreeGemReward()
	{
		DateTime claimed;
		FreeGemRewardTimer = 0;
		if (DateTime.TryParse(PlayerPrefs.GetString("LastFreeGemReward", ""), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out claimed))
		{
			double left = FreeGemRewardSeconds - (DateTime.Now - claimed).TotalSeconds;
			FreeGemRewardTimer = left > 0 ? (int)left : 0;
		}
	}

	/// <summary>
	/// Seconds as hh:mm:ss.
	/// </summary>
	public static string GetTimeFormatForTimer(int seconds)
	{
		return string.Format("{0:00}:{1:00}:{2:00}", seconds / 3600, seconds / 60 % 60, seconds % 60);
	}
}
