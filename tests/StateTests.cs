/*
 * Checks the saved game state behind the wallet, missions and catalogue. Values are changed
 * through the game's own calls, written with SaveAll or PlayerPrefs.Save, and read back after
 * PlayerPrefs.ReloadFromDisk. That way each assertion sees what a restart would see. One test
 * edits the saved text file directly to show that secure values altered outside the game load as
 * zero.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// The wallet packs, the missions and ranks, and the rider, bike and glider catalogue, with the
/// saved state they rest on.
/// </summary>
public class StateTests : GameTest
{
	/// <summary>
	/// Escapes the pattern so it is counted as literal text, not as a regular expression.
	/// </summary>
	static int Count(string text, string pattern)
	{
		return Regex.Matches(text, Regex.Escape(pattern)).Count;
	}

	/// <summary>
	/// First throws if no one-star mission has that name.
	/// </summary>
	static Mission Named(string name)
	{
		return Mission.OneStarMissions.First(m => m.Name == name);
	}

	[Fact]
	public void EveryPackAddsItsAmountSavesItAndLogsTheSale()
	{
		// Each sale is logged with this source; the final count expects one matching line per
		// pack.
		MenuShop.InAppFrom = "Character Select";
		foreach (AVInAppID pack in AVAppConstants.InAppPurchases)
		{
			// The amount shown to the buyer, e.g. "1,100,000 Coins".
			int amount = int.Parse(pack.Display.Split(' ')[0], NumberStyles.AllowThousands, CultureInfo.InvariantCulture);
			// A pack is a gem pack only if its label ends in " Gems"; any other pack is counted as
			// coins.
			bool gems = pack.Display.EndsWith(" Gems");
			// Reset for every pack, so a coin pack of 1,100,000 must leave 1,100,500 coins and
			// still 10 gems.
			GameData.GemsToSpend = 10;
			GameData.CoinsToSpend = 500;

			pack.OnBought();
			// Reloading first makes the PlayerData check read the saved value, not the one in
			// memory.
			PlayerPrefs.ReloadFromDisk();

			Assert.Equal(gems ? 10 + amount : 10, GameData.GemsToSpend);
			Assert.Equal(gems ? 500 : 500 + amount, GameData.CoinsToSpend);
			Assert.Equal(gems ? 10 + amount : 500 + amount, gems ? PlayerData.Gems : PlayerData.Coins);
		}
		Assert.Equal(AVAppConstants.InAppPurchases.Length, Regex.Matches(Log, "Analytics: IAP / [^/]+ / Character Select / 1").Count);
	}

	[Fact]
	public void MissionsCompleteOncePayTheirStarsRankUpMoveOnAndSurviveARestart()
	{
		Scene.Build<NMenuManager>();
		Scene.Build<GameAudioController>();
		Mission[] all = Mission.OneStarMissions;
		// Mission 27 on its last tier: 4 stars for 150 jumps, and it loops when done.
		all[2].TimesCompleted = 3;
		// With nothing saved, the first three missions fill the three slots.
		Mission.UpdateCurrentMissionSet();
		Assert.Equal(new[] { 0, 1, 2 }, new[] { Mission.CurrentMissionA, Mission.CurrentMissionB, Mission.CurrentMissionC });
		Assert.Equal("Spend 5 seconds Hang Gliding in one run.", Mission.GenerateDescriptionFromMission(all[0]));

		// Three steps of 3 seconds make 9, but progress stops at the goal of 5.
		Mission.AddProgressToMissions(MissionType.SecondsInClouds, 3);
		Mission.AddProgressToMissions(MissionType.SecondsInClouds, 3);
		Mission.AddProgressToMissions(MissionType.SecondsInClouds, 3);
		Mission.AddProgressToMissions(MissionType.CollectCoins, 150);
		Mission.AddProgressToMissions(MissionType.Jumps, 150);
		Assert.Equal(5f, all[0].Progress);
		Assert.True(all[0].IsComplete && all[1].IsComplete && all[2].IsComplete);
		// The third step comes after completion, yet the completion is logged only once.
		Assert.Equal(1, Count(Log, "Mission Complete: Spend 5 seconds Hang Gliding in one run."));

		// 1 + 1 + 4 stars: rank 1 (3 stars) is left on the first star of the last mission and
		// rank 2 (3 stars) on its last, each paying 200 coins and a multiplier step.
		Mission.UpdateCurrentMissionSet();
		Assert.Equal(new[] { 2, 2, 0 }, new[] { Mission.CurrentRank, Mission.CurrentMultiplier, Mission.StarsInRank });
		// Two ranks left at 200 coins each make 400.
		Assert.Equal(400, GameData.CoinsToSpend);
		Assert.Equal(400, PlayerData.Coins);
		// The first two missions go from 0 to 1 completion, and mission 27 stays at 3.
		Assert.Equal(new[] { 1, 1, 3 }, new[] { all[0].TimesCompleted, all[1].TimesCompleted, all[2].TimesCompleted });
		Assert.DoesNotContain(all.Take(3), m => m.IsComplete || m.Progress != 0);
		int[] slots = { Mission.CurrentMissionA, Mission.CurrentMissionB, Mission.CurrentMissionC };
		Assert.Equal(3, slots.Distinct().Count());
		// The new slots are three different unfinished one-star missions past the first three.
		Assert.All(slots, i => Assert.True(i > 2 && all[i].Stars == 1 && !all[i].IsComplete));
		// Mission 1 now describes its next tier, 10 seconds.
		Assert.Equal("Spend 10 seconds Hang Gliding in one run.", Mission.GenerateDescriptionFromMission(all[0]));
		// Score goals follow the multiplier: 25,000 at rank 0, times 3 with multiplier 2.
		Assert.Equal("Score " + 75000.ToString("N0") + " points.", Mission.GenerateDescriptionFromMission(Named("Mission 15")));

		// Some progress on a new mission, so the saved snapshot is not all zeros.
		Mission.AddProgressToMissions(all[slots[0]].Type, 1);
		Func<string> state = () => string.Join(" ", all.Select(m => m.Progress + "/" + m.TimesCompleted + "/" + m.IsComplete))
			+ " rank " + Mission.CurrentRank + "/" + Mission.CurrentMultiplier + "/" + Mission.StarsInRank
			+ " achievements " + Achievements.GetProgress(AchievementType.RankUp) + "/" + Achievements.GetProgress(AchievementType.CompleteMission);
		string saved = state();
		// Rank 2, multiplier 2, no stars yet; RankUp achievement progress 2 and CompleteMission 3.
		Assert.Contains(" rank 2/2/0 achievements 2/3", saved);
		Mission.SaveAll();
		// Unity writes PlayerPrefs to its file on quit; a new start has only the file.
		PlayerPrefs.Save();
		// Memory is scrambled, achievements included, so matching the snapshot after LoadAll
		// proves it all came from the file.
		foreach (Mission m in all)
		{
			m.Progress = 0;
			m.TimesCompleted = 0;
			m.IsComplete = false;
		}
		Mission.CurrentRank = Mission.CurrentMultiplier = Mission.StarsInRank = 1;
		Achievements.AddProgressToAchievements(AchievementType.RankUp, 5);
		PlayerPrefs.ReloadFromDisk();
		Mission.LoadAll();
		Assert.Equal(saved, state());
	}

	[Fact]
	public void OnlyUnfinishedOneRunMissionsAreZeroedBetweenRuns()
	{
		Scene.Build<NMenuManager>();
		Scene.Build<GameAudioController>();
		Mission oneRunScore = Named("Mission 14"), score = Named("Mission 15"), oneRunCoins = Named("Mission 6");
		// The slots are written as secure values before UpdateCurrentMissionSet reads them.
		PlayerData.SetIntSecure("CurrentMissionA", Array.IndexOf(Mission.OneStarMissions, oneRunScore));
		PlayerData.SetIntSecure("CurrentMissionB", Array.IndexOf(Mission.OneStarMissions, score));
		PlayerData.SetIntSecure("CurrentMissionC", Array.IndexOf(Mission.OneStarMissions, oneRunCoins));
		Mission.UpdateCurrentMissionSet();
		Mission.CurrentMultiplier = 1;

		// 6,000 points is past the unscaled 5,000 but short of the 10,000 that multiplier 1 asks.
		Mission.AddProgressToMissions(MissionType.GainPoints, 6000);
		Mission.AddProgressToMissions(MissionType.CollectCoins, 150);
		Assert.Equal(6000f, oneRunScore.Progress);
		// Only mission 14, one-run and short of its goal, is zeroed; the plain score mission keeps
		// 6,000 and the finished coin mission keeps 150.
		Mission.ResetOneRunMissions();

		Assert.Equal(0f, oneRunScore.Progress);
		Assert.False(oneRunScore.IsComplete);
		Assert.Equal(6000f, score.Progress);
		Assert.Equal(150f, oneRunCoins.Progress);
		Assert.True(oneRunCoins.IsComplete);
	}

	[Fact]
	public void ASecureValueEditedOutsideTheGameReadsAsZero()
	{
		Mission.CurrentRank = 3;
		Mission.StarsInRank = 2;
		Mission.M_IsRankDirty = true;
		Mission.SaveAll();
		// Saved as false, so the file has a completion line to edit.
		PlayerData.SetBoolSecure("CompletedMMission 1", false);
		PlayerData.SaveAll();

		// The saved file edited by hand: the rank raised, mission 1 marked done, and the stars'
		// value with its check copied over the multiplier's.
		string file = Path.Combine(DataPath, "PlayerPrefs.txt");
		string[] lines = File.ReadAllLines(file);
		// Multiplier lines are dropped, the rank and completion values rewritten, and the
		// StarsInRank lines copied under the multiplier's name.
		File.WriteAllLines(file, lines
			.Where(l => !l.StartsWith("CurrentMultiplier"))
			.Select(l => l == "CurrentRank\t3" ? "CurrentRank\t30" : l == "CompletedMMission%201\t0" ? "CompletedMMission%201\t1" : l)
			.Concat(lines.Where(l => l.StartsWith("StarsInRank")).Select(l => "CurrentMultiplier" + l.Substring("StarsInRank".Length))));
		PlayerPrefs.ReloadFromDisk();
		Mission.LoadAll();

		// The edited rank and the copied multiplier read as 0, while the untouched stars keep 2.
		Assert.Equal(new[] { 0, 0, 2 }, new[] { Mission.CurrentRank, Mission.CurrentMultiplier, Mission.StarsInRank });
		Assert.False(Mission.OneStarMissions[0].IsComplete);
		// A plain read still sees the edited 1; only the secure read rejects it.
		Assert.Equal(1, PlayerPrefs.GetInt("CompletedMMission 1"));
	}

	[Fact]
	public void TheCatalogueGivesEachRiderBikeAndGliderAndLoadsAndUnloadsThem()
	{
		BMXCharaceBikeManager manager = Scene.Build<BMXCharaceBikeManager>();
		// Indexes 0 to 7 have a rider, bike and glider; index 8 returns null for each.
		for (int i = 0; i < 8; i++)
		{
			Assert.NotNull(manager.GetCharacter(i, 2));
			Assert.NotNull(manager.GetBike(i, 0));
			Assert.NotNull(manager.GetGlider(i, 0));
		}
		Assert.Null(manager.GetCharacter(8, 0));
		Assert.Null(manager.GetBike(8, 0));
		Assert.Null(manager.GetGlider(8, 0));

		BMXCharacterAssetData rider = manager.GetCharacter(7, 0), bike = manager.GetBike(6, 0), glider = manager.GetGlider(2, 0);
		Assert.Equal("Characters/Robot", rider.Path);
		Assert.Equal("Bikes/Bmx_Hipster", bike.Path);
		Assert.Equal("Gliders/Handglider_Girl", glider.Path);
		rider.Load();
		bike.Load();
		glider.Load();
		Assert.Equal("Robot", ((GameObject)rider.ObjectData).name);
		// Loading the entry with second index 0 does not load the same rider's entry with second
		// index 1.
		Assert.False(manager.GetCharacter(7, 1).IsLoaded());

		// ClearBikes unloads only the bikes; DestroyAll then unloads the rest.
		manager.ClearBikes();
		Assert.True(rider.IsLoaded() && glider.IsLoaded());
		Assert.False(bike.IsLoaded());
		manager.DestroyAll();
		Assert.False(rider.IsLoaded() || glider.IsLoaded());
		// Loading through a fresh lookup makes the earlier reference report loaded again.
		manager.GetCharacter(7, 0).Load();
		Assert.True(rider.IsLoaded());
	}
}
