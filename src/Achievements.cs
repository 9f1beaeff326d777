/*
 * Keeps a float total per achievement type in memory. LoadAll fills it from PlayerData secure ints
 * under keys such as AchievementRankUp, and SaveAll writes each total back; types never loaded or
 * added read as 0.
 */
using System;
using System.Collections.Generic;

public enum AchievementType
{
	BuyBike,
	RankUp,
	CompleteMission
}

/// <summary>
/// Progress towards each achievement, kept in PlayerData's secure ints.
/// </summary>
public static class Achievements
{
	static readonly Dictionary<AchievementType, float> m_Progress = new Dictionary<AchievementType, float>();

	public static float GetProgress(AchievementType type)
	{
		float progress;
		return m_Progress.TryGetValue(type, out progress) ? progress : 0f;
	}

	public static void AddProgressToAchievements(AchievementType type, float progress)
	{
		m_Progress[type] = GetProgress(type) + progress;
	}

	public static void LoadAll()
	{
		foreach (AchievementType type in Enum.GetValues(typeof(AchievementType)))
		{
			m_Progress[type] = PlayerData.GetIntSecure("Achievement" + type);
		}
	}

	public static void SaveAll()
	{
		foreach (AchievementType type in Enum.GetValues(typeof(AchievementType)))
		{
			// The cast truncates: a total of 2.7 is saved as 2, so fractions are lost across a
			// save and load.
			PlayerData.SetIntSecure("Achievement" + type, (int)GetProgress(type));
		}
	}
}
