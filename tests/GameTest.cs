using System;
using System.IO;
using UnityEngine;
using Xunit;

// The game keeps its state in statics, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of every test: a new empty scene, PlayerPrefs cleared in a temporary folder, a fixed
/// random seed, the session state of GameData and Mission reset, and the game's log captured.
/// </summary>
public abstract class GameTest : IDisposable
{
	readonly TextWriter m_Console;
	readonly StringWriter m_Log = new StringWriter();
	protected readonly string DataPath;

	protected GameTest()
	{
		DataPath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		Environment.SetEnvironmentVariable("GAME_DATA_PATH", DataPath);
		PlayerPrefs.ReloadFromDisk();
		EngineLoop.Reset();
		UnityEngine.Random.InitState(1);
		m_Console = Console.Out;
		Console.SetOut(m_Log);

		AVAdColonyManager.m_Instance = null;
		AVAdMobManager.m_Instance = null;
		AVHeyZapManager.m_Instance = null;
		AVUnityAdsManager.m_Instance = null;
		AVSharedScripts.AVFacebook.Reset();
		if (AVMsgBox.IsShowingDialog())
			AVMsgBox.Answer();
		AVAndroidInterface.Notification.Pending.Clear();
		AVAndroidInterface.Notification.OpenedFrom = "";

		GameData.CoinsToSpend = 0;
		GameData.GemsToSpend = 0;
		GameData.HelmetQuantity = 0;
		GameData.GameState = GameState.Menu;
		GameData.IsPaused = false;
		GameData.HitHighscore = false;
		GameData.PlayerTimer = 0;
		GameData.PlayerCurrentCell = null;
		GameData.CurrentSubTheme = enCellSubTheme.Default;
		GameData.SpawnFlightTiles = false;
		GameData.TileSpawnList.Clear();
		MenuShop.InAppFrom = "";
		Mission.LoadAll();
	}

	/// <summary>
	/// What the game has logged so far.
	/// </summary>
	protected string Log
	{
		get { return m_Log.ToString(); }
	}

	protected static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
			EngineLoop.Frame();
	}

	public void Dispose()
	{
		Console.SetOut(m_Console);
		EngineLoop.Reset();
		if (Directory.Exists(DataPath))
			Directory.Delete(DataPath, true);
	}
}
