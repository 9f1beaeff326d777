/*
 * Tracks the player's missions and rank. A fixed table holds the missions, each with tiers of
 * goals and star rewards, and three of them are active at once through the slot indices
 * CurrentMissionA, CurrentMissionB and CurrentMissionC. Gameplay code reports events through
 * AddProgressToMissions or UpdateCurrentTile, which feed the matching active missions' Progress
 * setter; that setter clamps the value, flags completion and notifies the player. CheckComplete,
 * reached through UpdateCurrentMissionSet or UpdateIndividualMission, turns a completed slot into
 * stars on the rank track, picks a random replacement, advances or loops the finished mission, and
 * saves. State is static or held by the instances registered in m_MissionList, and SaveAll/LoadAll
 * persist it through PlayerData under keys built from each mission's name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One mission definition plus its saved progress; the instances here come from the static
/// OneStarMissions table, while the static members hold the shared slot, rank and save state.
/// </summary>
public class Mission
{ 

	private string m_Name = "INVALID NAME";
	private string m_Description = "INVALID DESC";
	/// <summary>
	/// One row per tier: column 0 is the stars that tier awards and column 1 is its goal.
	/// timesCompleted picks the row, so Goal, Stars, the Progress setter and the descriptions all
	/// rely on timesCompleted staying below the row count, which CheckComplete keeps by
	/// incrementing only while a later row exists.
	/// </summary>
	private int[,] goalsAndStars;
	/// <summary>
	/// When true, a mission whose last tier is finished reopens at that tier and can be offered
	/// again as a fallback replacement instead of staying complete.
	/// </summary>
	private bool m_Loopable = false;
	/// <summary>
	/// Accumulated toward the current tier's goal; the Progress setter clamps it at the goal, and
	/// Save stores it truncated to an int.
	/// </summary>
	private float m_Progress = 0f;
	/// <summary>
	/// Index of the current tier row in goalsAndStars, saved and loaded per mission.
	/// </summary>
	private int timesCompleted = 0;
	/// <summary>
	/// Set when the goal is reached and cleared by CheckComplete once the stars are paid out; a
	/// complete mission is never picked as a replacement.
	/// </summary>
	private bool isComplete = false;
	private int m_Cost = 0;
	/// <summary>
	/// Matched against the type passed to AddProgressToMissions and used to choose the description
	/// text; entries that don't set it keep MissionType's default value.
	/// </summary>
	private MissionType m_MissionType;
	/// <summary>
	/// Marks a goal that must be met within a single run: ResetOneRunMissions zeroes such a
	/// mission's unfinished progress, and its description ends with " in one run."
	/// </summary>
	private bool m_OneRun = false;
	private int m_Loop_Stars = 4;
	/// <summary>
	/// Set by the Progress setter and cleared by Save, so Save writes a mission only after its
	/// progress was assigned. Changing TimesCompleted or IsComplete alone doesn't set it;
	/// CheckComplete also assigns Progress after changing them, and that is what gets those changes
	/// saved.
	/// </summary>
	private bool m_IsDirty;
	/// <summary>
	/// When true on the update that completes the goal, the analytics event is logged as Skipped
	/// instead of Completed, and the flag is cleared.
	/// </summary>
	public bool Skip;

	/// <summary>
	/// Set whenever any mission reaches its goal; nothing in this class clears it.
	/// </summary>
	public static bool CompletedAMission = false;

	/// <summary>
	/// Index into Ranks, not the displayed rank number: 0 is "RANK 1". CheckComplete never moves it
	/// past the last entry.
	/// </summary>
	public static int CurrentRank = 0;
	/// <summary>
	/// Raised by one for each rank-up from a rank whose Reward is Multiplier; SaveRank stores a
	/// value derived from CurrentRank rather than this field.
	/// </summary>
	public static int CurrentMultiplier = 0;

	/// <summary>
	/// Stars collected toward Ranks[CurrentRank].StarsInLevel; reset to 0 on each rank-up.
	/// </summary>
	public static int StarsInRank = 0;

	/// <summary>
	/// Indices into OneStarMissions for the three active slots, persisted under the keys
	/// "CurrentMissionA", "CurrentMissionB" and "CurrentMissionC".
	/// </summary>
	public static int CurrentMissionA = 0;
	public static int CurrentMissionB = 0;
	public static int CurrentMissionC = 0;

	public static int MissionsCompleted = 0;

	/// <summary>
	/// Every constructed Mission adds itself here. This must stay declared above OneStarMissions:
	/// static initializers run in textual order, so otherwise the table's constructors would add to
	/// a null list.
	/// </summary>
	public static List<Mission> m_MissionList = new List<Mission>();
	public static List<int> MissionSetsCompletedThisRun = new List<int>();
    /// <summary>
    /// Set when stars, rank or slots change; SaveRank writes rank data only while it is true.
    /// </summary>
    public static bool M_IsRankDirty = false ;

	/// <summary>
	/// Registers the instance so SaveAll, LoadAll and ResetOneRunMissions reach it. With an object
	/// initializer this runs before the fields are assigned, so the list holds the instance before
	/// its name is set.
	/// </summary>
	public Mission()
	{
		m_MissionList.Add(this);
	}

	public string Name
	{
		get
		{
			return m_Name;
		}
	}

	public MissionType Type
	{
		get
		{
			return m_MissionType;
		}
	}

	public string Description
	{
		get
		{
			return m_Description;
		}
	}

	public bool Loopable
	{
		get
		{
			return m_Loopable;
		}
	}

	/// <summary>
	/// Tier index; the setter doesn't mark the mission dirty, so the change is saved only if
	/// Progress is also assigned.
	/// </summary>
	public int TimesCompleted
	{
		get
		{
			return timesCompleted;
		}
		set
		{
			timesCompleted = value;
		}
	}

	/// <summary>
	/// The setter neither marks the mission dirty nor touches progress.
	/// </summary>
	public bool IsComplete
	{
		get
		{
			return isComplete;
		}
		set
		{
			isComplete = value;
		}
	}

	/// <summary>
	/// Reads return the field as stored; writes go through completion handling against the current
	/// tier's goal.
	/// </summary>
	public float Progress
	{
		get
		{
			return m_Progress;
		}
		set
		{
            // Current tier's goal; for the two points types it is multiplied by
            // GameData.ScoreMultipluerNoDouble, the same way Goal and the description text compute
            // it.
            int goal =  goalsAndStars[timesCompleted, 1];

            if (Type == MissionType.GainPointsWithMultiplier ||
               Type == MissionType.GainPoints)
            {
                goal = goalsAndStars[timesCompleted, 1] * GameData.ScoreMultipluerNoDouble;
            }
            

            // Once progress has reached the goal, only 0 is accepted, so a finished mission holds
            // at its goal until it is reset. Example: goal 50, progress 45, Progress += 10 passes
            // 55; since 45 < 50 it is stored, then clamped to 50 and completed, and a later += 10
            // is ignored because 50 < 50 is false.
            if (m_Progress < goal || value == 0)
            {
                m_IsDirty = true;
                m_Progress = value;

			    // Writing 0 doesn't complete a mission whose goal is above 0, which lets resets
			    // use this same path.
			    if (m_Progress >= goal)
			    {
                    if (Skip)
                    {
                        Skip = false;
                        // The label joins the mission name with the stars of the tier just
                        // finished, e.g. "Mission 1-1" for Mission 1's first tier.
                        GoogleAnalytics.Instance.LogEvent("Mission", "Skipped", m_Name + "-" + goalsAndStars[timesCompleted, 0], 1);
                    }
                    else
                    {
                        GoogleAnalytics.Instance.LogEvent("Mission", "Completed", m_Name + "-" + goalsAndStars[timesCompleted, 0], 1);
                    }
                    
				    // Clamps any overshoot so stored and saved progress never exceed the goal.
				    m_Progress = goal;
				    isComplete = true;

				    // The description is built before CheckComplete changes the tier, so it names
				    // the goal just met.
				    NMenuManager.Manager.SendNotification("Mission Complete", GenerateDescriptionFromMission(this));
				    GameAudioController.PlayUIUnlock();
                    CompletedAMission = true;
			    }
            }
		}
	}

	/// <summary>
	/// Goal of the current tier as the Progress setter compares it, scaled for the points types.
	/// </summary>
	public int Goal
	{
		get
		{
            if (Type == MissionType.GainPointsWithMultiplier ||
               Type == MissionType.GainPoints)
            {
                return goalsAndStars[timesCompleted, 1] * GameData.ScoreMultipluerNoDouble;
            }
            return goalsAndStars[timesCompleted, 1];
		}
	}

	public int Cost
	{
		get
		{
			return m_Cost;
		}
	}

	/// <summary>
	/// Stars the current tier awards when CheckComplete pays it out.
	/// </summary>
	public int Stars
	{
		get
		{
			return goalsAndStars[timesCompleted, 0];
		}
	}

	/// <summary>
	/// Writes progress, tier and completion under keys built from m_Name, so mission names must be
	/// unique or missions would overwrite each other's saves.
	/// </summary>
	private void Save()
	{
	    if (m_IsDirty)
	    {
	        m_IsDirty = false;
            PlayerData.SetIntSecure("M" + m_Name, (int)m_Progress);
	        PlayerData.SetIntSecure("TimesCompletedM" + m_Name, timesCompleted);
	        PlayerData.SetBoolSecure("CompletedM" + m_Name, isComplete);
        }
	}
	
	/// <summary>
	/// Reads the same three keys unconditionally and leaves m_IsDirty untouched, so a load alone
	/// causes no write-back.
	/// </summary>
	private void Load()
	{
		m_Progress = PlayerData.GetIntSecure("M" + m_Name);
		timesCompleted = PlayerData.GetIntSecure("TimesCompletedM" + m_Name);
		isComplete = PlayerData.GetBoolSecure("CompletedM" + m_Name);
	}

	private static void SaveRank()
	{
        // Writes rank data only when something has flagged it as changed.
        if (M_IsRankDirty)
        {
            M_IsRankDirty = false;
            PlayerData.SetIntSecure("CurrentRank", CurrentRank);
            // Stores min(CurrentRank, 35), not CurrentMultiplier. With the table below this is the
            // multiplier count earned from 0: entries 0–34 give Multiplier, so reaching index k up
            // to 35 grants k of them. For example, index 12 saves 12 and index 40 saves 35.
            PlayerData.SetIntSecure("CurrentMultiplier", CurrentRank < 35 ? CurrentRank : 35);
            PlayerData.SetIntSecure("StarsInRank", StarsInRank);
        }
	}

	/// <summary>
	/// Restores the three rank values; CurrentRank must be a valid Ranks index for CheckComplete's
	/// lookups.
	/// </summary>
	private static void LoadRank()
	{
		CurrentMultiplier = PlayerData.GetIntSecure("CurrentMultiplier");
		CurrentRank = PlayerData.GetIntSecure("CurrentRank");
		StarsInRank = PlayerData.GetIntSecure("StarsInRank");
	}

	/// <summary>
	/// Saves each registered mission whose progress was assigned since its last save, then the rank
	/// data if it is flagged.
	/// </summary>
	public static void SaveAll()
	{
		foreach (Mission mission in m_MissionList)
		{
			mission.Save();
		}
		
		SaveRank();
	}

	/// <summary>
	/// Overwrites every registered mission's in-memory state, then rank data, then achievements, so
	/// calling it after unsaved changes discards them.
	/// </summary>
	public static void LoadAll()
	{
		foreach (Mission mission in m_MissionList)
		{
			mission.Load();
		}
		
		LoadRank();
		
		Achievements.LoadAll();
	}

    //Generate Description From Mission
    public static string GenerateDescriptionFromMission(Mission mission)
    {
        // Builds player-facing text from the current tier's goal. N0 formatting gives
        // culture-specific group separators and no decimals. Example: Mission 27 at tier 0 (Jumps,
        // goal 20, one-run) gives "Jump 20 times in one run."
        string description = string.Empty;

        switch (mission.m_MissionType)
        {
            case MissionType.CollectCoins:
                description = "Collect " + mission.goalsAndStars[mission.timesCompleted, 1].ToString("N0") + " coins";
                break;

            case MissionType.RunDistance:
                description = "Ride " + mission.goalsAndStars[mission.timesCompleted, 1].ToString("N0") + " meters";
                break;

            // The points texts show the stored goal times ScoreMultipluerNoDouble, matching what
            // the Progress setter checks against.
            case MissionType.GainPoints:
                description = "Score " + (mission.goalsAndStars[mission.timesCompleted, 1] * GameData.ScoreMultipluerNoDouble).ToString("N0") + " points";
                break;

            case MissionType.GainPointsWithMultiplier:
                description = "Score " + (mission.goalsAndStars[mission.timesCompleted, 1] * GameData.ScoreMultipluerNoDouble).ToString("N0") + " points with 2X multiplier";
                break;
            case MissionType.Jumps:
                description = "Jump " + mission.goalsAndStars[mission.timesCompleted, 1].ToString("N0") + " times";
                break;
            case MissionType.PlayGame:
                description = "Ride " + mission.goalsAndStars[mission.timesCompleted, 1].ToString("N0") + " times";
                break;

            case MissionType.PickupWithMagnet:
                description = "Collect " + mission.goalsAndStars[mission.timesCompleted, 1].ToString("N0") + " coins with Magnet Powerup";
                break;
            case MissionType.PickupWithCoinMultiplier:
                description = "Collect " + mission.goalsAndStars[mission.timesCompleted, 1].ToString("N0") + " coins with Coin Multiplier Powerup";
                break;

            case MissionType.SecondsInClouds:
                description = "Spend " + mission.goalsAndStars[mission.timesCompleted, 1].ToString("N0") + " seconds Hang Gliding";
                break;

            case MissionType.GrindForSeconds:
                description = "Spend " + mission.goalsAndStars[mission.timesCompleted, 1].ToString("N0") + " seconds Grinding";
                break;

            case MissionType.DistanceWithoutPowerup:
                description = "Ride " + mission.goalsAndStars[mission.timesCompleted, 1].ToString("N0") + " meters without collecting a Powerup";
                break;

            case MissionType.DistanceWithoutCoins:
                description = "Ride " + mission.goalsAndStars[mission.timesCompleted, 1].ToString("N0") + " meters without collecting any Coins";
                break;

            case MissionType.DistanceWithBMX:
                description = "Ride " + mission.goalsAndStars[mission.timesCompleted, 1].ToString("N0") + " meters on BMX";
                break;

            case MissionType.DistanceWithChopper:
                description = "Ride " + mission.goalsAndStars[mission.timesCompleted, 1].ToString("N0") + " meters on Chopper";
                break;

            case MissionType.UseHelmet:
                description = "Use " + mission.goalsAndStars[mission.timesCompleted, 1].ToString("N0") + " Helmet(s)";
                break;

            case MissionType.PickupWithGlider:
                description = "Collect " + mission.goalsAndStars[mission.timesCompleted, 1].ToString("N0") + " coins whilst Hang Gliding";
                break;

            case MissionType.HitMegaRamp:
                description = "Jump off " + mission.goalsAndStars[mission.timesCompleted, 1].ToString("N0") + " Mega Ramp(s)";
                break;

            case MissionType.GoThroughTunnel:
                description = "Go over/through " + mission.goalsAndStars[mission.timesCompleted, 1].ToString("N0") + " tunnels";
                break;
            case MissionType.VisitPark:
                description = "Visit the Park " + mission.goalsAndStars[mission.timesCompleted, 1].ToString("N0") + " times";
                break;
            case MissionType.CrossBrokenBridge:
                description = "Cross " + mission.goalsAndStars[mission.timesCompleted, 1].ToString("N0") + " Broken Bridge(s)";
                break;
            case MissionType.PurchaseAndUseDeathRocket:
                description = "Use " + mission.goalsAndStars[mission.timesCompleted, 1].ToString("N0") + " Bonus Blast(s)";
                break;
            case MissionType.PurchaseAndUseSuperBoost:
                description = "Use " + mission.goalsAndStars[mission.timesCompleted, 1].ToString("N0") + " Super Boost(s)";
                break;
            case MissionType.PurchaseAnItem:
                description = "Purchase " + mission.goalsAndStars[mission.timesCompleted, 1].ToString("N0") + " Item(s) from the Shop";
                break;
            case MissionType.GainRank:

                description = "Gain " + mission.goalsAndStars[mission.timesCompleted, 1].ToString("N0") + " Rank(s)";

                break;
            case MissionType.BeatFriendsScore:
                description = "Beat " + mission.goalsAndStars[mission.timesCompleted, 1].ToString("N0") + " Friends Score(s)";
                break;
            case MissionType.Revive:
                description = "Revive " + mission.goalsAndStars[mission.timesCompleted, 1].ToString("N0") + " Times";
                break;
            case MissionType.DoubleJump:
                description = "Double Jump " + mission.goalsAndStars[mission.timesCompleted, 1].ToString("N0") + " Times";
                break;
            case MissionType.PickUpPowerup:
                description = "Pick Up " + mission.goalsAndStars[mission.timesCompleted, 1].ToString("N0") + " Powerups";
                break;
            case MissionType.CollectCoinsWithGlider:
                description = "Collect " + mission.goalsAndStars[mission.timesCompleted, 1].ToString("N0") + " Coins Whilst Gliding";
                break;
            case MissionType.Spring:
                description = "Bounce Off " + mission.goalsAndStars[mission.timesCompleted, 1].ToString("N0") + " Spring(s)";
                break;
            case MissionType.ChangeLanes:
                description = "Change Lanes " + mission.goalsAndStars[mission.timesCompleted, 1].ToString("N0") + " Time(s)";
                break;

            // This text ignores the goal number.
            case MissionType.ShareOnFacebook:
                description = "Share Score On Facebook";
                break;

            case MissionType.Slide:
                description = "Slide " + mission.goalsAndStars[mission.timesCompleted, 1].ToString("N0") + " Time(s)";
                break;

            // The character texts ignore the goal count; the character entries in the table all
            // have a goal of 1.
            case MissionType.RideAsMax:
                description = "Ride As Max";
                break;

            case MissionType.RideAsAmy:
                description = "Ride As Amy";
                break;

            case MissionType.RideAsJosh:
                description = "Ride As Josh";
                break;

            case MissionType.RideAsLeon:
                description = "Ride As Leon";
                break;

            case MissionType.RideAsNinja:
                description = "Ride As Ninja";
                break;

            case MissionType.RideAsCharlie:
                description = "Ride As Charlie";
                break;

            case MissionType.RideAsRoboy:
                description = "Ride As Roboy";
                break;
                
            case MissionType.RideAsJohnny:
                description = "Ride As Johnny";
                break;

            case MissionType.NoMoreMissions:
                description = "More Missions Coming Soon";
                break;

            // Types without a case fall back to the enum name and the raw goal; for example, a
            // type named X with goal 3 gives "X: 3 units."
            default:
                description = mission.m_MissionType + ": " + mission.goalsAndStars[mission.timesCompleted, 1] + " units";
                break;

        }

        // One-run missions end with " in one run." and all others end with a plain period.
        return description + (mission.m_OneRun ? " in one run." : ".");
    }

	/// <summary>
	/// Offers the same amount to each of the three active slots. A slot gains it only when its
	/// mission's type matches, so two active missions of one type, such as Mission 1 and Mission 2
	/// (both SecondsInClouds), both advance.
	/// </summary>
	public static void AddProgressToMissions(MissionType type, float progress)
	{
		AddMissionProgressInner(type, progress, CurrentMissionA);
		AddMissionProgressInner(type, progress, CurrentMissionB);
		AddMissionProgressInner(type, progress, CurrentMissionC);
	}

	/// <summary>
	/// Indices at or beyond the table length are skipped. The += reads through the getter and
	/// writes through the setter, so clamping and completion apply.
	/// </summary>
	private static void AddMissionProgressInner(MissionType type, float progress, int currentMission)
	{
		if (currentMission < OneStarMissions.Length)
		{
			if (OneStarMissions[currentMission].m_MissionType == type)
			{
				OneStarMissions[currentMission].Progress += progress;
			}
		}
	}

	/// <summary>
	/// Zeroes one-run missions that haven't reached their goal and leaves finished ones at their
	/// goal for CheckComplete. It walks every registered mission, not only the active slots, and
	/// writes the field directly, so no completion check runs and the reset itself doesn't set
	/// m_IsDirty.
	/// </summary>
	public static void ResetOneRunMissions()
	{
		foreach (Mission mission in m_MissionList)
		{
		    // Computes the same scaled goal as the Progress setter, so points missions compare
		    // against the same number here.
		    int goal = mission.goalsAndStars[mission.timesCompleted, 1];

            if (mission.Type == MissionType.GainPointsWithMultiplier ||
               mission.Type == MissionType.GainPoints)
            {
                goal = mission.goalsAndStars[mission.timesCompleted, 1] * GameData.ScoreMultipluerNoDouble;
            }

            if (mission.m_OneRun && mission.m_Progress < goal)
			{

				mission.m_Progress = 0;
			}


		}
	}

	/// <summary>
	/// Reloads the three slots from saved data, replaces any slot whose mission is complete, and
	/// flags rank data for saving.
	/// </summary>
	public static void UpdateCurrentMissionSet()
	{
		CurrentMissionA = PlayerData.GetIntSecure("CurrentMissionA");
		CurrentMissionB = PlayerData.GetIntSecure("CurrentMissionB");
		CurrentMissionC = PlayerData.GetIntSecure("CurrentMissionC");

		// When A and B both read 0, B becomes 1 and is saved, and the next block does the same for
		// C with 2, so the slots don't all point at mission 0.
		if (CurrentMissionA == 0 && CurrentMissionB == 0)
		{
			CurrentMissionB = 1;
			PlayerData.SetIntSecure("CurrentMissionB", 1);
		}

		if (CurrentMissionA == 0 && CurrentMissionC == 0)
		{
			CurrentMissionC = 2;
			PlayerData.SetIntSecure("CurrentMissionC", 2);
		}

		// Each static is passed by ref, so a replacement lands directly in its slot and the next
		// call's duplicate check sees it.
		CheckComplete(ref CurrentMissionA, "CurrentMissionA");
		CheckComplete(ref CurrentMissionB, "CurrentMissionB");
		CheckComplete(ref CurrentMissionC, "CurrentMissionC");
	    // This is set after CheckComplete's own saves, so it takes effect on the next SaveAll.
	    M_IsRankDirty = true;
	}

	/// <summary>
	/// Counts each tunnel or broken-bridge cell once. The cell's CheckedForMission flag is set only
	/// when progress is added, and a flagged cell is skipped on later calls while the player stays
	/// on it.
	/// </summary>
	public static void UpdateCurrentTile()
	{
		if (!GameData.PlayerCurrentCell.CheckedForMission)
		{

			// Only start cells match, so each tunnel or underpass adds 1 on its start cell.
			if (GameData.PlayerCurrentCell.CellType == enCellType.Tunnel_Start ||
				GameData.PlayerCurrentCell.CellType == enCellType.Underpass_Start)
			{
				AddProgressToMissions(MissionType.GoThroughTunnel, 1);
				GameData.PlayerCurrentCell.CheckedForMission = true;
			}

			if (GameData.PlayerCurrentCell.CellType == enCellType.Broken_Bridge ||
				GameData.PlayerCurrentCell.CellType == enCellType.Broken_Bridge_Left ||
				GameData.PlayerCurrentCell.CellType == enCellType.Broken_Bridge_Right)
			{
				AddProgressToMissions(MissionType.CrossBrokenBridge, 1);
				GameData.PlayerCurrentCell.CheckedForMission = true;
			}
		}
	}

	/// <summary>
	/// Reloads one slot (0 for A, 1 for B, any other value for C) and replaces it if its mission is
	/// complete. B and C fall back to 1 and 2 when they read 0, but unlike UpdateCurrentMissionSet
	/// this fallback is saved only if CheckComplete replaces the mission.
	/// </summary>
	public static void UpdateIndividualMission(int pos)
	{
        switch (pos)
        {
            case 0:
                CurrentMissionA = PlayerData.GetIntSecure("CurrentMissionA");
                CheckComplete(ref CurrentMissionA, "CurrentMissionA");
                break;

            case 1:
                CurrentMissionB = PlayerData.GetIntSecure("CurrentMissionB");

                if (CurrentMissionB == 0)
                {
                    CurrentMissionB = 1;
                }

                CheckComplete(ref CurrentMissionB, "CurrentMissionB");
                break;

            default:
                CurrentMissionC = PlayerData.GetIntSecure("CurrentMissionC");

                if (CurrentMissionC == 0)
                {
                    CurrentMissionC = 2;
                }
                CheckComplete(ref CurrentMissionC, "CurrentMissionC");
                break;
        }
	}

	/// <summary>
	/// One rank level. StarsInLevel stars move the player on, CoinReward is paid at that moment,
	/// and Reward defaults to Multiplier, the enum's first member.
	/// </summary>
	public class Rank
	{
        public string Name = "INVALID NAME";
        public int StarsInLevel = 1;
		public int CoinReward = 200;

		public RankRewards Reward;
	}

	/// <summary>
	/// CheckComplete only tests for Multiplier, which raises CurrentMultiplier; MysteryBox ranks
	/// pay coins alone there.
	/// </summary>
	public enum RankRewards
	{
		Multiplier,
		MysteryBox
	}

	/// <summary>
	/// Processes one active slot. When its mission is complete, it pays that tier's stars into the
	/// rank track, picks a replacement for the slot, then advances or loops the finished mission.
	/// currentMission aliases one of the CurrentMission statics and MissionString is that slot's
	/// save key. The final saves run on every call, even when nothing was complete.
	/// </summary>
	private static void CheckComplete(ref int currentMission, string MissionString)
	{
		if (currentMission < OneStarMissions.Length)
		{
			if (OneStarMissions[currentMission].IsComplete)
			{
				// Zeroing first goes through the setter's value == 0 path and marks the mission
				// dirty; IsComplete stays true, so the candidate loop below skips it.
				OneStarMissions[currentMission].Progress = 0;

				// Stars is read from the tier just completed, before currentMission is reassigned
				// and before TimesCompleted advances further down.
				for (int i = 0; i < OneStarMissions[currentMission].Stars; i++)
				{
					StarsInRank += 1;
				    M_IsRankDirty = true;

                    // Each star is checked on its own, so one tier can cross a rank boundary
                    // partway. Example: at index 0 (3 stars) with StarsInRank 2, a 2-star tier
                    // reaches 3, raises the multiplier, pays 200 coins, moves to index 1 and
                    // resets to 0; the second star then leaves 1 toward index 1's 3.
                    if (StarsInRank >= Ranks[CurrentRank].StarsInLevel)
					{
                        if (Ranks[CurrentRank].Reward == RankRewards.Multiplier)
                        {
                            CurrentMultiplier += 1;
                            
                        }

                        GameData.CoinsToSpend += Ranks[CurrentRank].CoinReward;
                        PlayerData.Coins = GameData.CoinsToSpend;
						// At the last rank the index stays put, but StarsInRank still resets and
						// the coin reward is paid again each time the threshold is met.
						if (Ranks.Length > CurrentRank + 1)
						{
							CurrentRank += 1;
							Achievements.AddProgressToAchievements(AchievementType.RankUp, 1);

						}
						StarsInRank = 0;
						// Reports the rank-up to active GainRank missions, even at the last rank;
						// this only feeds their Progress setter and doesn't re-enter
						// CheckComplete.
						AddProgressToMissions(MissionType.GainRank, 1);
					}
				}
				
				int finishedMission = currentMission;

				List<int> possibleMissions = new List<int>();
				List<int> possibleLoopMissions = new List<int>();

				// Candidates are missions that aren't complete and aren't held by any slot; the
				// slot being refilled still holds the finished index here, and that mission is
				// complete anyway.
				for (int i = 0; i < OneStarMissions.Length; i++)
				{
					if (!OneStarMissions[i].IsComplete &&
						CurrentMissionA != i &&
						CurrentMissionB != i &&
						CurrentMissionC != i)
					{

						// Largest current-tier star count allowed for a fresh pick: 1 below rank
						// index 5, 2 from 5 to 9, and 3 from 10. Example: at index 7 a mission
						// whose current tier awards 3 stars isn't a fresh pick.
						int Potential_Max_Stars = 1;

						if (CurrentRank >= 5)
						{
							Potential_Max_Stars = 2;
						}

						if (CurrentRank >= 10)
						{
							Potential_Max_Stars = 3;
						}

						if (OneStarMissions[i].Stars <= Potential_Max_Stars)
						{
							// A fresh pick must also have a later tier to move to, or have a
							// single tier. A mission on its last tier, or one over the star cap,
							// falls through to the loopable list if Loopable.
							if (OneStarMissions[i].timesCompleted < OneStarMissions[i].goalsAndStars.GetLength(0) - 1 
								|| OneStarMissions[i].goalsAndStars.GetLength(0) == 1)
							{
								possibleMissions.Add(i);
								continue;

							}
						}

						if (OneStarMissions[i].Loopable)
						{
							possibleLoopMissions.Add(i);

						}
					}
				}

				// Fresh picks are preferred, and the loopable list is used only when there are
				// none. Random.Range with ints excludes the upper bound, so every list index can
				// be drawn.
				if (possibleMissions.Count > 0)
				{
					PlayerData.ShowingNewMissionTag = true;

					// Assigning through the ref updates the static slot at once.
					currentMission = possibleMissions[UnityEngine.Random.Range(0, possibleMissions.Count)];
					// Clears any partial progress the chosen mission kept from an earlier attempt
					// and marks it dirty.
					OneStarMissions[currentMission].Progress = 0;
					PlayerData.SetIntSecure(MissionString, currentMission);
				}

				else
				{
					PlayerData.ShowingNewMissionTag = true;

					currentMission = possibleLoopMissions[UnityEngine.Random.Range(0, possibleLoopMissions.Count)];
					OneStarMissions[currentMission].Progress = 0;
					PlayerData.SetIntSecure(MissionString, currentMission);
				}

				// Not yet on the last tier: the mission reopens at the next tier. The Progress
				// write marks it dirty, so the new tier and the cleared flag reach SaveAll below.
				if (OneStarMissions[finishedMission].timesCompleted < OneStarMissions[finishedMission].goalsAndStars.GetLength(0) - 1)
				{
					OneStarMissions[finishedMission].IsComplete = false;
					OneStarMissions[finishedMission].Progress = 0;
					OneStarMissions[finishedMission].TimesCompleted += 1;

					Achievements.AddProgressToAchievements(AchievementType.CompleteMission, 1);
				}
				else
				{
					// On the last tier, a loopable mission reopens at the same tier and can repeat
					// indefinitely. A non-loopable one stays complete and never becomes a
					// candidate again.
					if (OneStarMissions[finishedMission].Loopable)
					{
						OneStarMissions[finishedMission].IsComplete = false;
						OneStarMissions[finishedMission].Progress = 0;
						Achievements.AddProgressToAchievements(AchievementType.CompleteMission, 1);

					}
				}
				// Rewrites the slot key with the final index, the same value already written when
				// the replacement was chosen.
				PlayerData.SetIntSecure(MissionString, currentMission);
			}
		}

		// Runs whether or not the slot was complete.
		SaveAll();
        Achievements.SaveAll();
	}

	/// <summary>
	/// Indexed by CurrentRank, with 99 levels whose thresholds rise from 3 to 30 stars. The first
	/// 35 entries leave Reward at Multiplier and the rest give MysteryBox.
	/// </summary>
	public static Rank[] Ranks = new Rank[]
	{
		new Rank()
		{
			// Stars needed to leave this rank and coins paid on leaving it, e.g. 3 stars and 200
			// coins at index 0.
			Name = "RANK 1", StarsInLevel = 3, CoinReward = 200
		},
		new Rank()
		{
			Name = "RANK 2", StarsInLevel = 3, CoinReward = 200
		},
		new Rank()
		{
			Name = "RANK 3", StarsInLevel = 4, CoinReward = 200
		},
		new Rank()
		{
			Name = "RANK 4", StarsInLevel = 4, CoinReward = 200
		},
		new Rank()
		{
			Name = "RANK 5", StarsInLevel = 4, CoinReward = 400
		},
		new Rank()
		{
			Name = "RANK 6", StarsInLevel = 5, CoinReward = 400
		},
		new Rank()
		{
			Name = "RANK 7", StarsInLevel = 5, CoinReward = 400
		},
		new Rank()
		{
			Name = "RANK 8", StarsInLevel = 5, CoinReward = 400
		},
		new Rank()
		{
			Name = "RANK 9", StarsInLevel = 6, CoinReward = 400
		},
		new Rank()
		{
			Name = "RANK 10", StarsInLevel = 6, CoinReward = 600
		},
		new Rank()
		{
			Name = "RANK 11", StarsInLevel = 6, CoinReward = 600
		},
		new Rank()
		{
			Name = "RANK 12", StarsInLevel = 7, CoinReward = 600
		},
		new Rank()
		{
			Name = "RANK 13", StarsInLevel = 7, CoinReward = 600
		},
		new Rank()
		{
			Name = "RANK 14", StarsInLevel = 7, CoinReward = 600
		},
		new Rank()
		{
			Name = "RANK 15", StarsInLevel = 8, CoinReward = 800
		},
		new Rank()
		{
			Name = "RANK 16", StarsInLevel = 8, CoinReward = 800
		},
		new Rank()
		{
			Name = "RANK 17", StarsInLevel = 8, CoinReward = 800
		},
		new Rank()
		{
			Name = "RANK 18", StarsInLevel = 9, CoinReward = 800
		},
		new Rank()
		{
			Name = "RANK 19", StarsInLevel = 9, CoinReward = 800
		},
		new Rank()
		{
			Name = "RANK 20", StarsInLevel = 9, CoinReward = 1000
		},
		new Rank()
		{
			Name = "RANK 21", StarsInLevel = 10, CoinReward = 1000
		},
		new Rank()
		{
			Name = "RANK 22", StarsInLevel = 10, CoinReward = 1000
		},
		new Rank()
		{
			Name = "RANK 23", StarsInLevel = 10, CoinReward = 1000
		},
		new Rank()
		{
			Name = "RANK 24", StarsInLevel = 11, CoinReward = 1000
		},
		new Rank()
		{
			Name = "RANK 25", StarsInLevel = 11, CoinReward = 1200
		},
		new Rank()
		{
			Name = "RANK 26", StarsInLevel = 11, CoinReward = 1200
		},
		new Rank()
		{
			Name = "RANK 27", StarsInLevel = 12, CoinReward = 1200
		},
		new Rank()
		{
			Name = "RANK 28", StarsInLevel = 12, CoinReward = 1200
		},
		new Rank()
		{
			Name = "RANK 29", StarsInLevel = 12, CoinReward = 1200
		},
		new Rank()
		{
			Name = "RANK 30", StarsInLevel = 13, CoinReward = 1400
		},
		new Rank()
		{
			Name = "RANK 31", StarsInLevel = 13, CoinReward = 1400
		},
		new Rank()
		{
			Name = "RANK 32", StarsInLevel = 13, CoinReward = 1400
		},
		new Rank()
		{
			Name = "RANK 33", StarsInLevel = 14, CoinReward = 1400
		},
		new Rank()
		{
			Name = "RANK 34", StarsInLevel = 14, CoinReward = 1400
		},
		new Rank()
		{
			Name = "RANK 35", StarsInLevel = 15, CoinReward = 1500
		},
        new Rank()
        {
            Name = "RANK 36", StarsInLevel = 15, CoinReward = 1500, Reward = RankRewards.MysteryBox
        },
        new Rank()
        {
            Name = "RANK 37", StarsInLevel = 15, CoinReward = 1500, Reward = RankRewards.MysteryBox
        },
        new Rank()
        {
            Name = "RANK 38", StarsInLevel = 15, CoinReward = 1500, Reward = RankRewards.MysteryBox
        },
        new Rank()
        {
            Name = "RANK 39", StarsInLevel = 15, CoinReward = 1500, Reward = RankRewards.MysteryBox
        },
        new Rank()
        {
            Name = "RANK 40", StarsInLevel = 15, CoinReward = 1500, Reward = RankRewards.MysteryBox
        },
        new Rank()
        {
            Name = "RANK 41", StarsInLevel = 15, CoinReward = 1500, Reward = RankRewards.MysteryBox
        },
        new Rank()
        {
            Name = "RANK 42", StarsInLevel = 15, CoinReward = 1500, Reward = RankRewards.MysteryBox
        },
        new Rank()
        {
            Name = "RANK 43", StarsInLevel = 15, CoinReward = 1500, Reward = RankRewards.MysteryBox
        },
        new Rank()
        {
            Name = "RANK 44", StarsInLevel = 15, CoinReward = 1500, Reward = RankRewards.MysteryBox
        },
        new Rank()
        {
            Name = "RANK 45", StarsInLevel = 15, CoinReward = 1500, Reward = RankRewards.MysteryBox
        },
        new Rank()
        {
            Name = "RANK 46", StarsInLevel = 15, CoinReward = 1500, Reward = RankRewards.MysteryBox
        },
        new Rank()
        {
            Name = "RANK 47", StarsInLevel = 15, CoinReward = 1500, Reward = RankRewards.MysteryBox
        },
        new Rank()
        {
            Name = "RANK 48", StarsInLevel = 15, CoinReward = 1500, Reward = RankRewards.MysteryBox
        },
        new Rank()
        {
            Name = "RANK 49", StarsInLevel = 15, CoinReward = 1500, Reward = RankRewards.MysteryBox
        },
        new Rank()
        {
            Name = "RANK 50", StarsInLevel = 15, CoinReward = 1500, Reward = RankRewards.MysteryBox
        },

        new Rank()
        {
            Name = "RANK 51", StarsInLevel = 15, CoinReward = 1500, Reward = RankRewards.MysteryBox
        },
        new Rank()
        {
            Name = "RANK 52", StarsInLevel = 15, CoinReward = 1500, Reward = RankRewards.MysteryBox
        },
        new Rank()
        {
            Name = "RANK 53", StarsInLevel = 15, CoinReward = 1500, Reward = RankRewards.MysteryBox
        },
        new Rank()
        {
            Name = "RANK 54", StarsInLevel = 15, CoinReward = 1500, Reward = RankRewards.MysteryBox
        },
        new Rank()
        {
            Name = "RANK 55", StarsInLevel = 15, CoinReward = 1500, Reward = RankRewards.MysteryBox
        },
        new Rank()
        {
            Name = "RANK 56", StarsInLevel = 15, CoinReward = 1500, Reward = RankRewards.MysteryBox
        },
        new Rank()
        {
            Name = "RANK 57", StarsInLevel = 15, CoinReward = 1500, Reward = RankRewards.MysteryBox
        },
        new Rank()
        {
            Name = "RANK 58", StarsInLevel = 15, CoinReward = 1500, Reward = RankRewards.MysteryBox
        },
        new Rank()
        {
            Name = "RANK 59", StarsInLevel = 15, CoinReward = 1500, Reward = RankRewards.MysteryBox
        },
        new Rank()
        {
            Name = "RANK 60", StarsInLevel = 15, CoinReward = 1500, Reward = RankRewards.MysteryBox
        },
        new Rank()
        {
            Name = "RANK 61", StarsInLevel = 15, CoinReward = 1500, Reward = RankRewards.MysteryBox
        },
        new Rank()
        {
            Name = "RANK 62", StarsInLevel = 15, CoinReward = 1500, Reward = RankRewards.MysteryBox
        },
        new Rank()
        {
            Name = "RANK 63", StarsInLevel = 15, CoinReward = 1500, Reward = RankRewards.MysteryBox
        },
        new Rank()
        {
            Name = "RANK 64", StarsInLevel = 15, CoinReward = 1500, Reward = RankRewards.MysteryBox
        },
        new Rank()
        {
            Name = "RANK 65", StarsInLevel = 15, CoinReward = 1500, Reward = RankRewards.MysteryBox
        },
        new Rank()
        {
            Name = "RANK 66", StarsInLevel = 15, CoinReward = 1500, Reward = RankRewards.MysteryBox
        },
        new Rank()
        {
            Name = "RANK 67", StarsInLevel = 15, CoinReward = 1500, Reward = RankRewards.MysteryBox
        },
        new Rank()
        {
            Name = "RANK 68", StarsInLevel = 15, CoinReward = 1500, Reward = RankRewards.MysteryBox
        },
        new Rank()
        {
            Name = "RANK 69", StarsInLevel = 15, CoinReward = 1500, Reward = RankRewards.MysteryBox
        },
        new Rank()
        {
            Name = "RANK 70", StarsInLevel = 15, CoinReward = 1500, Reward = RankRewards.MysteryBox
        },

        new Rank()
        {
            Name = "RANK 71", StarsInLevel = 15, CoinReward = 1500, Reward = RankRewards.MysteryBox
        },
        new Rank()
        {
            Name = "RANK 72", StarsInLevel = 15, CoinReward = 1500, Reward = RankRewards.MysteryBox
        },
        new Rank()
        {
            Name = "RANK 73", StarsInLevel = 15, CoinReward = 1500, Reward = RankRewards.MysteryBox
        },
        new Rank()
        {
            Name = "RANK 74", StarsInLevel = 15, CoinReward = 1500, Reward = RankRewards.MysteryBox
        },
        new Rank()
        {
            Name = "RANK 75", StarsInLevel = 15, CoinReward = 1500, Reward = RankRewards.MysteryBox
        },
        new Rank()
        {
            Name = "RANK 76", StarsInLevel = 15, CoinReward = 1500, Reward = RankRewards.MysteryBox
        },
        new Rank()
        {
            Name = "RANK 77", StarsInLevel = 15, CoinReward = 1500, Reward = RankRewards.MysteryBox
        },
        new Rank()
        {
            Name = "RANK 78", StarsInLevel = 15, CoinReward = 1500, Reward = RankRewards.MysteryBox
        },
        new Rank()
        {
            Name = "RANK 79", StarsInLevel = 15, CoinReward = 1500, Reward = RankRewards.MysteryBox
        },
        new Rank()
        {
            Name = "RANK 80", StarsInLevel = 15, CoinReward = 1500, Reward = RankRewards.MysteryBox
        },
        new Rank()
        {
            Name = "RANK 81", StarsInLevel = 15, CoinReward = 1500, Reward = RankRewards.MysteryBox
        },
        new Rank()
        {
            Name = "RANK 82", StarsInLevel = 15, CoinReward = 1500, Reward = RankRewards.MysteryBox
        },
        new Rank()
        {
            Name = "RANK 83", StarsInLevel = 15, CoinReward = 1500, Reward = RankRewards.MysteryBox
        },
        new Rank()
        {
            Name = "RANK 84", StarsInLevel = 15, CoinReward = 1500, Reward = RankRewards.MysteryBox
        },
        new Rank()
        {
            Name = "RANK 85", StarsInLevel = 15, CoinReward = 1500, Reward = RankRewards.MysteryBox
        },
        new Rank()
        {
            Name = "RANK 86", StarsInLevel = 15, CoinReward = 1500, Reward = RankRewards.MysteryBox
        },
        new Rank()
        {
            Name = "RANK 87", StarsInLevel = 15, CoinReward = 1500, Reward = RankRewards.MysteryBox
        },
        new Rank()
        {
            Name = "RANK 88", StarsInLevel = 15, CoinReward = 1500, Reward = RankRewards.MysteryBox
        },
        new Rank()
        {
            Name = "RANK 89", StarsInLevel = 15, CoinReward = 1500, Reward = RankRewards.MysteryBox
        },
        new Rank()
        {
            Name = "RANK 90", StarsInLevel = 15, CoinReward = 1500, Reward = RankRewards.MysteryBox
        },

        new Rank()
        {
            Name = "RANK 91", StarsInLevel = 15, CoinReward = 1500, Reward = RankRewards.MysteryBox
        },
        new Rank()
        {
            Name = "RANK 92", StarsInLevel = 15, CoinReward = 1500, Reward = RankRewards.MysteryBox
        },
        new Rank()
        {
            Name = "RANK 93", StarsInLevel = 15, CoinReward = 1500, Reward = RankRewards.MysteryBox
        },
        new Rank()
        {
            Name = "RANK 94", StarsInLevel = 15, CoinReward = 1500, Reward = RankRewards.MysteryBox
        },
        new Rank()
        {
            Name = "RANK 95", StarsInLevel = 15, CoinReward = 1500, Reward = RankRewards.MysteryBox
        },

        new Rank()
        {
            Name = "RANK 96", StarsInLevel = 20, CoinReward = 1500, Reward = RankRewards.MysteryBox
        },

        new Rank()
        {
            Name = "RANK 97", StarsInLevel = 25, CoinReward = 1500, Reward = RankRewards.MysteryBox
        },

        new Rank()
        {
            Name = "RANK 98", StarsInLevel = 30, CoinReward = 1500, Reward = RankRewards.MysteryBox
        },

        new Rank()
        {
            Name = "RANK 99", StarsInLevel = 30, CoinReward = 9999, Reward = RankRewards.MysteryBox
        },
	};

	/// <summary>
	/// The selectable missions. Slots and their saves store positions in this array, so reordering
	/// or inserting entries changes which mission a saved slot refers to.
	/// </summary>
	public static Mission[] OneStarMissions =
	{
		new Mission
		{
			// Rows list {stars, goal} per tier in order: this mission's first tier awards 1 star
			// for 5 units of SecondsInClouds within one run, and its fourth and last awards 4 for
			// 40. Names are save keys, so they must stay unique and unchanged to keep progress.
			m_Name = "Mission 1",

			goalsAndStars = new int[,]
			{
				{1, 5},
				{2, 10},
				{3, 25},
				{4, 40},
			},

			m_Loopable = true,
			m_Cost = 500,
			m_MissionType = MissionType.SecondsInClouds,
			m_OneRun = true
		},

		new Mission
		{
			m_Name = "Mission 6",

			goalsAndStars = new int[,]
			{
				{1, 150},
				{2, 500},
				{3, 1000},
				{4, 1500},
			},

			m_Loopable = true,
			m_Cost = 500,
			m_OneRun = true
		},

		new Mission
		{
			m_Name = "Mission 27",

			goalsAndStars = new int[,]
			{
				{1, 20},
				{2, 50},
				{3, 100},
				{4, 150},
			},

			m_Loopable = true,
			m_Cost = 500,
			m_MissionType = MissionType.Jumps,
			m_OneRun = true
		},
		
		new Mission
		{
			m_Name = "Mission 2",

			goalsAndStars = new int[,]
			{
				{1, 30},
				{2, 60},
				{3, 150},
				{4, 350},
			},

			m_Loopable = true,
			m_Cost = 500,
			m_MissionType = MissionType.SecondsInClouds
		},

		new Mission
		{
			m_Name = "Mission 3",

			goalsAndStars = new int[,]
			{
				{1, 30},
				{2, 60},
				{3, 90},
				{4, 120},
			},

			m_Loopable = true,
			m_Cost = 500,
			m_MissionType = MissionType.GrindForSeconds
		},

		new Mission
		{
			m_Name = "Mission 4",

			goalsAndStars = new int[,]
			{
				{1, 10},
				{2, 20},
				{3, 30},
				{4, 45},
			},

			m_Loopable = true,
			m_Cost = 500,
			m_MissionType = MissionType.GrindForSeconds,
			m_OneRun = true
		},

		new Mission
		{
			m_Name = "Mission 5",

			goalsAndStars = new int[,]
			{
				{1, 2000},
				{2, 5000},
				{3, 8000},
				{4, 10000 },
			},

			m_Loopable = true,
			m_Cost = 500
		},
		
		new Mission
		{
			m_Name = "Mission 7",

			goalsAndStars = new int[,]
			{
				{1, 4},
				{2, 6},
				{3, 10},
				{4, 15},
			},

			m_Loopable = true,
			m_Cost = 500,
			m_MissionType = MissionType.UseHelmet
		},

		new Mission
		{
			m_Name = "Mission 8",

			goalsAndStars = new int[,]
			{
				{1, 2},
				{2, 3},
				{3, 4},
				{4, 5},
			},

			m_Loopable = true,
			m_Cost = 500,
			m_MissionType = MissionType.UseHelmet,
			m_OneRun = true
		},

		new Mission
		{
			m_Name = "Mission 11",

			goalsAndStars = new int[,]
			{
				{1, 50},
				{2, 75},
				{3, 200},
				{4, 500},
			},

			m_Loopable = true,
			m_Cost = 500,
			m_MissionType = MissionType.PickupWithMagnet,
			m_OneRun = true
		},

		new Mission
		{
			m_Name = "Mission 12",

			goalsAndStars = new int[,]
			{
				{1, 500},
				{2, 1000},
				{3, 2000},
				{4, 5000},
			},

			m_Loopable = true,
			m_Cost = 500,
			m_MissionType = MissionType.PickupWithMagnet
		},

		new Mission
		{
			m_Name = "Mission 14",

			goalsAndStars = new int[,]
			{
				{1, 5000 * GameData.ScoreMultipluerNoDouble},
				{2, 10000 * GameData.ScoreMultipluerNoDouble},
				{3, 40000 * GameData.ScoreMultipluerNoDouble},
				{4, 120000 * GameData.ScoreMultipluerNoDouble},
			},

			m_Loopable = true,
			m_Cost = 500,
			m_MissionType = MissionType.GainPoints,
			m_OneRun = true
		},

		new Mission
		{
			m_Name = "Mission 15",

			goalsAndStars = new int[,]
			{
				{1, 25000 * GameData.ScoreMultipluerNoDouble},
				{2, 50000 * GameData.ScoreMultipluerNoDouble},
				{3, 200000 * GameData.ScoreMultipluerNoDouble},
				{4, 500000 * GameData.ScoreMultipluerNoDouble},
			},

			m_Loopable = true,
			m_Cost = 500,
			m_MissionType = MissionType.GainPoints
		},

		new Mission
		{
			m_Name = "Mission 16",

			goalsAndStars = new int[,]
			{
				{1, 5000 * GameData.ScoreMultipluerNoDouble},
				{2, 10000 * GameData.ScoreMultipluerNoDouble},
				{3, 50000 * GameData.ScoreMultipluerNoDouble},
				{4, 100000 * GameData.ScoreMultipluerNoDouble},
			},

			m_Loopable = true,
			m_Cost = 500,
			m_MissionType = MissionType.GainPointsWithMultiplier
		},

		new Mission
		{
			m_Name = "Mission 17",

			goalsAndStars = new int[,]
			{
				{1, 1000 * GameData.ScoreMultipluerNoDouble},
				{2, 2000 * GameData.ScoreMultipluerNoDouble},
				{3, 10000 * GameData.ScoreMultipluerNoDouble},
				{4, 15000 * GameData.ScoreMultipluerNoDouble},
			},

			m_Loopable = true,
			m_Cost = 500,
			m_MissionType = MissionType.GainPointsWithMultiplier,
			m_OneRun = true
		},

		new Mission
		{
			m_Name = "Mission 18",

			goalsAndStars = new int[,]
			{
				{1, 2},
				{2, 3},
				{3, 4},
				{4, 6},
			},

			m_Loopable = true,
			m_Cost = 500,
			m_MissionType = MissionType.GoThroughTunnel,
			m_OneRun = true
		},

		new Mission
		{
			m_Name = "Mission 19",

			goalsAndStars = new int[,]
			{
				{1, 4},
				{2, 8},
				{3, 15},
				{4, 20},
			},

			m_Loopable = true,
			m_Cost = 500,
			m_MissionType = MissionType.GoThroughTunnel
		},

		new Mission
		{
			m_Name = "Mission 20",

			goalsAndStars = new int[,]
			{
				{1, 2},
				{2, 5},
				{3, 15},
				{4, 25},
			},

			m_Loopable = true,
			m_Cost = 500,
			m_MissionType = MissionType.VisitPark
		},

		new Mission
		{
			m_Name = "Mission 21",

			goalsAndStars = new int[,]
			{
				{1, 1},
				{2, 3},
				{3, 5},
				{4, 8},
			},

			m_Loopable = true,
			m_Cost = 500,
			m_MissionType = MissionType.PurchaseAndUseSuperBoost
		},

		new Mission
		{
			m_Name = "Mission 22",

			goalsAndStars = new int[,]
			{
				{1, 1},
				{2, 3},
				{3, 5},
				{4, 8},
			},

			m_Loopable = true,
			m_Cost = 500,
			m_MissionType = MissionType.PurchaseAndUseDeathRocket
		},

		new Mission
		{
			m_Name = "Mission 23",

			goalsAndStars = new int[,]
			{
				{1, 1},
				{2, 5},
				{3, 10},
				{4, 15},
			},

			m_Loopable = true,
			m_Cost = 500,
			m_MissionType = MissionType.PurchaseAnItem
		},

		new Mission
		{
			m_Name = "Mission 24",

			goalsAndStars = new int[,]
			{
				{1, 2},
				{2, 5},
				{3, 10},
				{4, 15},
			},

			m_Loopable = true,
			m_Cost = 500,
			m_MissionType = MissionType.CrossBrokenBridge
		},

		new Mission
		{
			m_Name = "Mission 25",

			goalsAndStars = new int[,]
			{
				{1, 1},
				{2, 2},
				{3, 3},
				{4, 4},
			},

			m_Loopable = true,
			m_Cost = 500,
			m_MissionType = MissionType.CrossBrokenBridge,
			m_OneRun = true
		},

		new Mission
		{
			m_Name = "Mission 26",

			goalsAndStars = new int[,]
			{
				{1, 100},
				{2, 150},
				{3, 250},
				{4, 500},
			},

			m_Loopable = true,
			m_Cost = 500,
			m_MissionType = MissionType.Jumps
		},

		new Mission
		{
			m_Name = "Mission 28",

			goalsAndStars = new int[,]
			{
				{1, 100},
				{2, 150},
				{3, 250},
				{4, 500},
			},

			m_Loopable = true,
			m_Cost = 500,
			m_MissionType = MissionType.Slide
		},

		new Mission
		{
			m_Name = "Mission 29",

			goalsAndStars = new int[,]
			{
				{1, 30},
				{2, 50},
				{3, 100},
				{4, 150},
			},

			m_Loopable = true,
			m_Cost = 500,
			m_MissionType = MissionType.Slide,
			m_OneRun = true
		},

        new Mission
		{
			m_Name = "Mission 30",

			goalsAndStars = new int[,]
			{
				{1, 4},
				{2, 10},
				{3, 20},
				{4, 30},
			},

			m_Loopable = true,
			m_Cost = 500,
			m_MissionType = MissionType.HitMegaRamp
		},

		new Mission
		{
			m_Name = "Mission 31",

			goalsAndStars = new int[,]
			{
				{1, 5},
				{2, 10},
				{3, 15},
				{4, 20},
			},

			m_Loopable = true,
			m_Cost = 500,
			m_MissionType = MissionType.PlayGame
		},

		//Character Missions

		new Mission
		{
			m_Name = "Mission 33-1",

			goalsAndStars = new int[,]
			{
				{1, 1}, 
			},
			m_Cost = 500,
			m_MissionType = MissionType.RideAsMax
		},

		new Mission
		{
			m_Name = "Mission 33-2",

			goalsAndStars = new int[,]
			{
				{1, 1},
			},

			m_Cost = 500,
			m_MissionType = MissionType.RideAsAmy
		},

		new Mission
		{
			m_Name = "Mission 33-3",

			goalsAndStars = new int[,]
			{
				{2, 1},
			},

			m_Cost = 500,
			m_MissionType = MissionType.RideAsJosh
		},

		new Mission
		{
			m_Name = "Mission 33-4",

			goalsAndStars = new int[,]
			{
				{3, 1},
			},

			m_Cost = 500,
			m_MissionType = MissionType.RideAsLeon
		},

		new Mission
		{
			m_Name = "Mission 33-5",

			goalsAndStars = new int[,]
			{
				{2, 1},
			},

			m_Cost = 500,
			m_MissionType = MissionType.RideAsNinja
		},

		new Mission
		{
			m_Name = "Mission 33-6",

			goalsAndStars = new int[,]
			{
				{4, 1},
			},

			m_Cost = 500,
			m_MissionType = MissionType.RideAsCharlie
		},

		new Mission
		{
			m_Name = "Mission 33-7",

			goalsAndStars = new int[,]
			{
				{1, 1},
			},

			m_Cost = 500,
			m_MissionType = MissionType.RideAsRoboy
		},

		new Mission
		{
			m_Name = "Mission 34",

			goalsAndStars = new int[,]
			{
				{1, 1},
				{2, 2},
				{3, 3},
				{4, 5},
			},
			
			m_Loopable = true,
			m_Cost = 500,
			m_MissionType = MissionType.BeatFriendsScore
		},

		new Mission
		{
			m_Name = "Mission 35",

			goalsAndStars = new int[,]
			{
				{1, 1},
				{2, 5},
				{3, 7},
				{4, 10},
			},

			m_Loopable = true,
			m_Cost = 500,
			m_MissionType = MissionType.Revive
		},

		new Mission
		{
			m_Name = "Mission 37",

			goalsAndStars = new int[,]
			{
				{1, 10},
				{2, 20},
				{3, 30},
				{4, 40},
			},

			m_Loopable = true,
			m_Cost = 500,
			m_MissionType = MissionType.DoubleJump,
			m_OneRun = true
		},
		
		new Mission
		{
			m_Name = "Mission 38",

			goalsAndStars = new int[,]
			{
				{1, 25},
				{2, 50},
				{3, 100},
				{4, 200},
			},

			m_Loopable = true,
			m_Cost = 500,
			m_MissionType = MissionType.DoubleJump
		},

		new Mission
		{
			m_Name = "Mission 39",

			goalsAndStars = new int[,]
			{
				{1, 15},
				{2, 25},
				{3, 40},
				{4, 75},
			},

			m_Loopable = true,
			m_Cost = 500,
			m_MissionType = MissionType.PickUpPowerup
		},

		new Mission
		{
			m_Name = "Mission 40",

			goalsAndStars = new int[,]
			{
				{1, 5},
				{2, 8},
				{3, 12},
				{4, 20},
			},

			m_Loopable = true,
			m_Cost = 500,
			m_MissionType = MissionType.PickUpPowerup,
			m_OneRun = true
		},
		
		new Mission
		{
			m_Name = "Mission 41",

			goalsAndStars = new int[,]
			{
				{1, 30},
				{2, 60},
				{3, 150},
				{4, 250},
			},

			m_Loopable = true,
			m_Cost = 500,
			m_MissionType = MissionType.CollectCoinsWithGlider,
			m_OneRun = true
		},

		new Mission
		{
			m_Name = "Mission 42",

			goalsAndStars = new int[,]
			{
				{1, 150},
				{2, 300},
				{3, 750},
				{4, 2000},
			},

			m_Loopable = true,
			m_Cost = 500,
			m_MissionType = MissionType.CollectCoinsWithGlider
		},
		
		new Mission
		{
			m_Name = "Mission 43",

			goalsAndStars = new int[,]
			{
				{1, 3},
				{2, 8},
				{3, 15},
				{4, 20}
			},

			m_Loopable = true,
			m_Cost = 500,
			m_MissionType = MissionType.Spring,
			m_OneRun = true
		},

		new Mission
		{
			m_Name = "Mission 44",

			goalsAndStars = new int[,]
			{
				{1, 15},
				{2, 30},
				{3, 60},
				{4, 150},
			},

			m_Loopable = true,
			m_Cost = 500,
			m_MissionType = MissionType.Spring
		},
		
		new Mission
		{
			m_Name = "Mission 45",

			goalsAndStars = new int[,]
			{
				{1, 25},
				{2, 60},
				{3, 150},
				{4, 300},
			},

			m_Loopable = true,
			m_Cost = 500,
			m_MissionType = MissionType.ChangeLanes,
			m_OneRun = true
		},

		new Mission
		{
			m_Name = "Mission 46",

			goalsAndStars = new int[,]
			{
				{1, 100},
				{2, 250},
				{3, 750},
				{4, 2000},
			},

			m_Loopable = true,
			m_Cost = 500,
			m_MissionType = MissionType.ChangeLanes
		},
	};
}
