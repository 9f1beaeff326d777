/*
 * Exercises csGranRun in a full scene. BuildScene adds the game's managers, and the first frame
 * runs csGranRun.Start, which lays out the first cells. The cells form a list in m_cells, each
 * linked to its north and south neighbours and spaced 39.99 units apart along z. They get models,
 * coins and obstacles as the rider nears them. Tests ride by running frames after StartNewGame and
 * read GameData for the rider's cell, PlayerTimer, sub-theme and wallet. Rebuilds, notifications,
 * obstacle sound and movement, camera moves and testing keys are called directly and checked
 * afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The track as csGranRun drives it, in the game's scene: the start, the ride, the rebuilds, the
/// notifications, the obstacles and the testing keys.
/// </summary>
public class TrackTests : GameTest
{
	/// <summary>
	/// Cell types counted as the cause of a sub-theme change in the ride test.
	/// </summary>
	static readonly enCellType[] SubThemeSwitches =
	{
		enCellType.TutorialEnd, enCellType.Tunnel_Start, enCellType.Park_Gate, enCellType.City_Underpass_End, enCellType.Park_Underpass_End
	};

	/// <summary>
	/// The game's scene; csGranRun.Start runs on the next frame.
	/// </summary>
	static csGranRun BuildScene()
	{
		Scene.Build<Camera>("Main Camera");
		Scene.Build<NMenuManager>();
		Scene.Build<GameAudioController>();
		Scene.Build<BMXEnvironmentManager>();
		Scene.Build<DailyTaskManager>();
		Scene.Build<BMXCharaceBikeManager>();
		return Scene.Build<csGranRun>();
	}

	/// <summary>
	/// Passes when the two points are less than 0.001 units apart, and shows both on failure.
	/// </summary>
	static void AssertNear(Vector3 expected, Vector3 actual)
	{
		Assert.True((expected - actual).magnitude < 0.001f, "expected " + expected + ", got " + actual);
	}

	/// <summary>
	/// The first one-star mission of that type; throws if there is none.
	/// </summary>
	static Mission MissionOf(MissionType type)
	{
		return Mission.OneStarMissions.First(m => m.Type == type);
	}

	/// <summary>
	/// Checks the condition before each frame, so it runs no frame if already met. It stops at
	/// 5,000 frames and then fails unless the condition holds.
	/// </summary>
	static void RideUntil(Func<bool> done)
	{
		for (int i = 0; i < 5000 && !done(); i++)
		{
			Frames(1);
		}
		Assert.True(done());
	}

	[Fact]
	public void StartBuildsTheFirstCellsFromTheStartTile()
	{
		csGranRun run = BuildScene();
		Frames(1);

		List<stCell> cells = run.m_cells;
		Assert.Equal(enCellType.StartTile, cells[0].CellType);
		// Eight cells follow the StartTile; the fifth after it is a Small_Bridge and the last is
		// TutorialEnd.
		Assert.Equal(new[] { enCellType.Run, enCellType.Run, enCellType.Run, enCellType.Run, enCellType.Small_Bridge, enCellType.Run, enCellType.Run, enCellType.TutorialEnd },
			cells.Skip(1).Select(c => c.CellType));
		for (int i = 0; i < cells.Count; i++)
		{
			// Cell i lies 39.99 × i along z, e.g. cell 3 at 119.97.
			AssertNear(new Vector3(0, 0, 39.99f * i), cells[i].CellPosition);
			// The cells form a chain: each points north to the next and south to the previous,
			// with null at both ends.
			Assert.Same(i + 1 < cells.Count ? cells[i + 1] : null, cells[i].NeighbourN);
			Assert.Same(i > 0 ? cells[i - 1] : null, cells[i].NeighbourS);
			// Only the first six cells get a model yet.
			Assert.Equal(i < 6, cells[i].CellModel != null && cells[i].CellModel.gameObject.activeInHierarchy);
		}
		Assert.Equal("StartFirstTime", cells[0].CellModel.name);

		// The tile's coins, a jump arc of coins, and obstacles with their own coins.
		Assert.Equal(new[] { 8f, 12f, 16f, 20f, 24f }.Select(z => cells[1].CellPosition + new Vector3(0, 1, z)), cells[1].m_Coins.Select(c => c.transform.position));
		// The bridge cell holds 4 to 6 coins, the second higher than the first.
		Assert.InRange(cells[4].m_Coins.Count, 4, 6);
		Assert.True(cells[4].m_Coins[1].transform.position.y > cells[4].m_Coins[0].transform.position.y);
		// Cell 2 holds exactly one obstacle, at x 2 and z 20 within the cell, and one of its coins
		// is parented to it.
		Transform bollard = cells[2].m_ObstacleList.Single().m_CachedTransform;
		AssertNear(cells[2].CellPosition + new Vector3(2, 0, 20), bollard.position);
		Assert.Contains(cells[2].m_Coins, c => c.transform.parent == bollard);
		Assert.Single(cells[3].m_ObstacleList);
	}

	[Fact]
	public void RideMovesTheRiderThroughTheCellsAndTheSubThemes()
	{
		csGranRun run = BuildScene();
		Frames(1);
		Mission tunnels = MissionOf(MissionType.GoThroughTunnel);
		Mission bridges = MissionOf(MissionType.CrossBrokenBridge);
		// The tunnel and broken-bridge missions are put in slots A and B before StartNewGame.
		PlayerData.SetIntSecure("CurrentMissionA", Array.IndexOf(Mission.OneStarMissions, tunnels));
		PlayerData.SetIntSecure("CurrentMissionB", Array.IndexOf(Mission.OneStarMissions, bridges));
		stCell start = run.m_cells[0];
		run.StartNewGame();
		run.m_GamePlayer.PlayerUpdateTimeMultiplier = 3;

		// Each change of sub-theme comes from a switching cell that got its model in that frame.
		HashSet<stCell> initialized = new HashSet<stCell>(run.m_cells.Where(c => c.HasInitialized));
		List<KeyValuePair<enCellType, enCellSubTheme>> changes = new List<KeyValuePair<enCellType, enCellSubTheme>>();
		int tunnelsEntered = 0, bridgesEntered = 0;
		stCell current = GameData.PlayerCurrentCell;
		for (int frame = 0; frame < 6000; frame++)
		{
			enCellSubTheme before = GameData.CurrentSubTheme;
			Frames(1);
			if (GameData.CurrentSubTheme != before)
			{
				// Single throws unless exactly one newly modelled switching cell explains the
				// change.
				stCell cause = run.m_cells.Single(c => c.HasInitialized && !initialized.Contains(c) && SubThemeSwitches.Contains(c.CellType));
				changes.Add(new KeyValuePair<enCellType, enCellSubTheme>(cause.CellType, GameData.CurrentSubTheme));
			}
			initialized.UnionWith(run.m_cells.Where(c => c.HasInitialized));
			Assert.All(run.m_cells.Where(c => c.HasInitialized), c => Assert.NotNull(c.CellModel));
			// The rider only ever moves to the next cell, and every cell entered is marked
			// visited.
			if (GameData.PlayerCurrentCell != current)
			{
				Assert.Same(current.GetNextCell(), GameData.PlayerCurrentCell);
				current = GameData.PlayerCurrentCell;
				Assert.True(current.Visited);
				// Tunnel_Start and Underpass_Start count as tunnels; all three broken-bridge types
				// count as bridges.
				tunnelsEntered += current.CellType == enCellType.Tunnel_Start || current.CellType == enCellType.Underpass_Start ? 1 : 0;
				bridgesEntered += current.CellType == enCellType.Broken_Bridge || current.CellType == enCellType.Broken_Bridge_Left || current.CellType == enCellType.Broken_Bridge_Right ? 1 : 0;
			}
		}

		// By the end the start cell has left the list and lost its model, and no remaining cell
		// points south to a removed one.
		Assert.DoesNotContain(start, run.m_cells);
		Assert.Null(start.CellModel);
		Assert.All(run.m_cells, c => Assert.True(c.NeighbourS == null || run.m_cells.Contains(c.NeighbourS)));
		Assert.True(run.m_cells.Count > 5);
		// The rider stands at the point of its current cell given by PlayerTimer.
		AssertNear(current.PointAt(GameData.PlayerTimer), run.m_GamePlayer.transform.position);
		Assert.True(PlayerData.CompletedTutorial);
		Assert.Equal(new KeyValuePair<enCellType, enCellSubTheme>(enCellType.TutorialEnd, enCellSubTheme.City), changes[0]);
		Assert.Superset(new HashSet<enCellType> { enCellType.Tunnel_Start, enCellType.Park_Gate, enCellType.Park_Underpass_End }, changes.Select(c => c.Key).ToHashSet());
		Assert.Contains(changes, c => c.Value == enCellSubTheme.Park);
		// Progress stops at the goal: with 5 tunnels entered and a goal of 3, it reads 3.
		Assert.Equal(Math.Min(tunnelsEntered, tunnels.Goal), tunnels.Progress);
		Assert.Equal(Math.Min(bridgesEntered, bridges.Goal), bridges.Progress);
	}

	[Fact]
	public void RebuildsKeepOrReplaceTheCellsAsTheirCommentsSay()
	{
		csGranRun run = BuildScene();
		Frames(1);
		run.StartNewGame();
		run.m_GamePlayer.PlayerUpdateTimeMultiplier = 3;
		// After 120 frames some cells have models and some do not, so both kinds exist for the
		// rebuild.
		Frames(120);

		// ClearUninitilized: the cells with a model stay, the others are released and replaced.
		List<stCell> kept = run.m_cells.Where(c => c.HasInitialized).ToList();
		List<stCell> dropped = run.m_cells.Where(c => !c.HasInitialized).ToList();
		Assert.NotEmpty(dropped);
		run.ClearUninitilized();
		// The kept cells stay first, in their order, and new cells follow them.
		Assert.Equal(kept, run.m_cells.Take(kept.Count));
		Assert.True(run.m_cells.Count > kept.Count);
		Assert.All(dropped, c => Assert.True(!run.m_cells.Contains(c) && c.m_ObstacleList.Count == 0 && !c.HasInitializedObstacles));

		// DestroyAndCreate: only the rider's cell stays, followed by a straight empty tile.
		stCell riderCell = GameData.PlayerCurrentCell;
		// Set so the rebuild can be seen to clear it.
		GameData.SpawnFlightTiles = true;
		run.DestroyAndCreate();
		Assert.Same(riderCell, run.m_cells[0]);
		Assert.Same(AVTile.StraightEmpty, run.m_cells[1].TileDefinition);
		// The straight tile follows one cell length, 39.99, past the rider's cell.
		AssertNear(riderCell.CellPosition + new Vector3(0, 0, 39.99f), run.m_cells[1].CellPosition);
		Assert.False(GameData.SpawnFlightTiles);

		// CreateResurrectionCells: a Run cell at the origin becomes the rider's cell.
		run.CreateResurrectionCells();
		// The rider's old cell gives up its model.
		Assert.Null(riderCell.CellModel);
		Assert.Equal(enCellType.Run, run.m_cells[0].CellType);
		AssertNear(Vector3.zero, run.m_cells[0].CellPosition);
		Assert.Same(run.m_cells[0], GameData.PlayerCurrentCell);
		Assert.Same(AVTile.StraightEmpty, run.m_cells[1].TileDefinition);

		// EndGame: every obstacle and coin of the old cells leaves the world; a new track starts.
		List<stCell> old = run.m_cells.ToList();
		// Collects the game objects of every obstacle and coin in the given cells.
		Func<IEnumerable<stCell>, List<GameObject>> things = cells => cells.SelectMany(c => c.m_ObstacleList.Select(o => o.m_CachedTransform.gameObject).Concat(c.m_Coins.Select(k => k.transform.gameObject))).ToList();
		List<GameObject> gone = things(old);
		Assert.NotEmpty(gone);
		run.EndGame();
		Assert.All(old, c => Assert.Empty(c.m_ObstacleList.Concat<object>(c.m_Coins)));
		// Each old object is either inactive or reused on the new track.
		Assert.All(gone, g => Assert.True(!g.activeInHierarchy || things(run.m_cells).Contains(g)));
		Assert.Empty(old.Intersect(run.m_cells));
		Assert.Equal(enCellType.StartTile, run.m_cells[0].CellType);
		Assert.NotNull(run.m_cells[0].CellModel);

		// RunAgain: a new run on a new track, its models taken from the pool, the unfinished
		// one-run missions zeroed.
		Mission coins = MissionOf(MissionType.CollectCoins);
		coins.Progress = 3;
		// Models captured before RunAgain; cell 1's new model must be one of them.
		List<AVManagedGameObject> models = run.m_cells.Select(c => c.CellModel).Where(m => m != null).ToList();
		run.RunAgain();
		Assert.Same(run.m_cells[0], GameData.PlayerCurrentCell);
		Assert.Equal(0f, GameData.PlayerTimer);
		Assert.Equal(GameState.Playing, GameData.GameState);
		Assert.Equal(0f, coins.Progress);
		Assert.Contains(run.m_cells[1].CellModel, models);
	}

	[Fact]
	public void PausingOrRefocusingSchedulesTheNotifications()
	{
		BuildScene();
		Frames(1);
		// Resuming schedules nothing.
		EngineLoop.SendToAll("OnApplicationPause", false);
		Assert.Empty(AVAndroidInterface.Notification.Pending);

		EngineLoop.SendToAll("OnApplicationPause", true);
		EngineLoop.SendToAll("OnApplicationFocus", true);

		List<AVAndroidInterface.Notification.Scheduled> pending = AVAndroidInterface.Notification.Pending;
		// Pausing and refocusing leave 20 notifications pending, with ids 0 to 9 and 20 to 29, all
		// later than now.
		Assert.Equal(Enumerable.Range(0, 10).Concat(Enumerable.Range(20, 10)), pending.Select(n => n.Id).OrderBy(id => id));
		int now = (int)csGranRun.GetTime();
		Assert.All(pending, n => Assert.True(n.Time > now));
		// Turns a notification's Unix seconds into local time.
		Func<int, DateTime> at = id => DateTimeOffset.FromUnixTimeSeconds(pending.Single(n => n.Id == id).Time).LocalDateTime;
		// Ids 0 to 4 fall on a Saturday and 5 to 9 on a Sunday.
		Assert.All(Enumerable.Range(0, 5), id => Assert.Equal(DayOfWeek.Saturday, at(id).DayOfWeek));
		Assert.All(Enumerable.Range(5, 5), id => Assert.Equal(DayOfWeek.Sunday, at(id).DayOfWeek));
		// The periodic ones come a day apart.
		Assert.All(Enumerable.Range(21, 9), id => Assert.Equal(at(id - 1).Date.AddDays(1), at(id).Date));
	}

	[Fact]
	public void ObstaclesCollideSoundMoveAndGoAndTheCameraMoves()
	{
		csGranRun run = BuildScene();
		// Added before the first frame builds the cells, so the taxi placed on cell 3 has an audio
		// source with a clip.
		run.Obstacles.SceneryTaxi.AddComponent<AudioSource>().clip = new AudioClip();
		Frames(1);
		stCell bollardCell = run.m_cells[2];
		Transform bollard = bollardCell.m_ObstacleList[0].m_CachedTransform;
		Transform taxi = run.m_cells[3].m_ObstacleList[0].m_CachedTransform;
		AudioSource engine = taxi.GetComponent<AudioSource>();

		// A point half a unit off the bollard hits it; the middle of cell 1 hits nothing.
		Assert.Same(bollard, run.CheckIfCollides(bollard.position + new Vector3(0.5f, 0.5f, 0)));
		Assert.Null(run.CheckIfCollides(run.m_cells[1].CellPosition + new Vector3(0, 0, 20)));

		Assert.True(engine.isPlaying);
		run.MuteObstacles(true);
		Assert.True(engine.mute && run.m_GamePlayer.m_RocketAudio.mute);
		run.PauseObstacleAudio(true);
		Assert.True(engine.isPaused);
		run.PauseObstacleAudio(false);
		Assert.True(engine.isPlaying);
		run.StopObstacleSounds();
		Assert.False(engine.isPlaying || engine.isPaused);

		// The taxi drives towards the rider until its movement is stopped.
		run.StartNewGame();
		float z = taxi.position.z;
		Frames(30);
		// The taxi moves 2 units toward negative z in 30 frames and then stays put once stopped.
		Assert.Equal(z - 2f, taxi.position.z, 2);
		run.StopObstacleMovement();
		Frames(30);
		Assert.Equal(z - 2f, taxi.position.z, 2);

		// Within one cell ahead of the rider the bollard goes, with its coin; the taxi stays.
		stCell before = bollardCell.Previous;
		// PlayerTimer is the share of the cell covered: 0.6 × 39.99 ≈ 24 units in, so the bollard
		// at z 20 of the next cell is about 36 units ahead.
		RideUntil(() => GameData.PlayerCurrentCell == before && GameData.PlayerTimer > 0.6f);
		GameCoin bollardCoin = bollardCell.m_Coins.Single(c => c.transform.parent == bollard);
		run.RemoveNearbyObstacles();
		Assert.Empty(bollardCell.m_ObstacleList);
		Assert.False(bollard.gameObject.activeInHierarchy || bollardCoin.transform.gameObject.activeInHierarchy);
		// The collision lookup no longer finds the bollard.
		Assert.Null(run.CheckIfCollides(bollard.position));
		Assert.True(taxi.gameObject.activeInHierarchy);

		CutsceneCameraTransform store = run.MenuCamTransforms.Store;
		store.CamPosition = new Vector3(1, 2, 3);
		store.CamRotation = new Vector3(0, 90, 0);
		Transform cam = Camera.main.transform;
		run.ApplyCameraTransform(store);
		// The camera eases: after 10 frames it is partway along z, and after 40 it has arrived.
		Frames(10);
		Assert.True(cam.position.z > 0.5f && cam.position.z < 3f);
		Frames(30);
		AssertNear(store.CamPosition, cam.position);
		run.MenuCamTransforms.MainMenu.CamPosition = new Vector3(4, 5, 6);
		// With false the move is immediate; with the default second argument it applies only on
		// the next frame.
		run.ApplyInstantCameraTransform(run.MenuCamTransforms.MainMenu, false);
		AssertNear(new Vector3(4, 5, 6), cam.position);
		run.ApplyInstantCameraTransform(store);
		AssertNear(new Vector3(4, 5, 6), cam.position);
		Frames(1);
		AssertNear(store.CamPosition, cam.position);
	}

	[Fact]
	public void TestingKeysChangeTheSpeedAndShiftPOpensTheEditor()
	{
		BuildScene();
		Frames(1);
		// Period raises the speed from 0.4 to 0.5 in 30 frames and to 0.8 in 180; 150 frames of
		// Comma bring it back to 0.4.
		REMain.TestingSpeed = 0.4f;
		for (int i = 0; i < 30; i++)
		{
			Input.HoldForOneFrame(KeyCode.Period);
			Frames(1);
		}
		Assert.Equal(0.5f, REMain.TestingSpeed, 3);
		for (int i = 0; i < 150; i++)
		{
			Input.HoldForOneFrame(KeyCode.Period);
			Frames(1);
		}
		Assert.Equal(0.8f, REMain.TestingSpeed, 3);
		for (int i = 0; i < 150; i++)
		{
			Input.HoldForOneFrame(KeyCode.Comma);
			Frames(1);
		}
		Assert.Equal(0.4f, REMain.TestingSpeed, 3);

		REMain.IsInTestingMode = true;
		// P alone loads nothing; right shift with P loads the Editor level and ends testing mode.
		Input.HoldForOneFrame(KeyCode.P);
		Frames(1);
		Assert.DoesNotContain("LoadLevel", Log);
		Input.HoldForOneFrame(KeyCode.RightShift, KeyCode.P);
		Frames(1);
		Assert.Contains("LoadLevel: Editor", Log);
		Assert.False(REMain.IsInTestingMode);
	}

	[Fact]
	public void TheRiderCollectsTheCoinsItReachesAndNoOthers()
	{
		csGranRun run = BuildScene();
		Frames(1);
		// Coins of cells 1 and 2 the rider passes, and of cell 4, which must stay.
		List<GameCoin> passed = run.m_cells[1].m_Coins.Concat(run.m_cells[2].m_Coins).ToList();
		List<GameCoin> ahead = run.m_cells[4].m_Coins.ToList();
		Mission coins = MissionOf(MissionType.CollectCoins);
		run.StartNewGame();
		stCell third = run.m_cells[3];

		// A coin is collected when the rider comes within 2 units of it: 8 units into the first
		// cell for the first coin, which goes back to the pool.
		RideUntil(() => GameData.CoinsToSpend == 1);
		Assert.Same(run.m_cells[1], GameData.PlayerCurrentCell);
		// 8 − 2 = 6 units into the cell, as a share of 39.99, about 0.15.
		Assert.Equal(6f / 39.99f, GameData.PlayerTimer, 0.01f);
		Assert.False(passed[0].transform.gameObject.activeSelf);
		// The collected coin is put back under the coin manager.
		Assert.Same(run.m_CoinManager.transform, passed[0].transform.parent);

		// Every coin of the first two cells is collected by the third, and none ahead.
		RideUntil(() => GameData.PlayerCurrentCell == third);
		Assert.Equal(passed.Count, GameData.CoinsToSpend);
		Assert.Equal(passed.Count, coins.Progress);
		Assert.All(ahead, c => Assert.True(c.transform.gameObject.activeInHierarchy));
	}

	[Fact]
	public void AReturningRiderRidesTheSegmentsOfTheCurrentSubThemeIntoTheParkAndBack()
	{
		PlayerData.CompletedTutorial = true;
		csGranRun run = BuildScene();
		Frames(1);
		// Default is the City: its segments, after the straight empty tile that opens a run.
		Assert.Same(AVTile.StraightEmpty, run.m_cells[1].TileDefinition);
		AssertStartsWithASegmentOf(enCellSubTheme.City, run);

		// The first tunnel or park gate leads into the Park; the visit counts on coming back out.
		Mission park = MissionOf(MissionType.VisitPark);
		PlayerData.SetIntSecure("CurrentMissionA", Array.IndexOf(Mission.OneStarMissions, park));
		run.StartNewGame();
		run.m_GamePlayer.PlayerUpdateTimeMultiplier = 3;
		RideUntil(() => GameData.CurrentSubTheme != enCellSubTheme.City);
		Assert.Equal(enCellSubTheme.Park, GameData.CurrentSubTheme);
		Assert.Contains(run.m_cells.Last(c => c.HasInitialized).CellType, new[] { enCellType.Tunnel_Start, enCellType.Park_Gate });
		// Entering the Park gives no progress yet; coming back to the City gives one.
		Assert.Equal(0f, park.Progress);
		RideUntil(() => GameData.CurrentSubTheme == enCellSubTheme.City);
		Assert.Equal(1f, park.Progress);

		// Setting the sub-theme before the rebuild makes the new track start in the Park.
		GameData.CurrentSubTheme = enCellSubTheme.Park;
		run.DestroyAndCreate();
		AssertStartsWithASegmentOf(enCellSubTheme.Park, run);
	}

	/// <summary>
	/// The cells after the straight empty one start with a segment of the sub-theme, and the models
	/// of the first ones are of its art.
	/// </summary>
	static void AssertStartsWithASegmentOf(enCellSubTheme subTheme, csGranRun run)
	{
		// Skips the start cell and the straight empty one.
		IEnumerable<stCell> cells = run.m_cells.Skip(2);
		// Some segment of the sub-theme must match the tiles of the cells that follow, in order.
		Assert.Contains(AVSegmentLoader.Segments, s => s.SubTheme == subTheme && s.Tiles.SequenceEqual(cells.Take(s.Tiles.Length).Select(c => c.TileDefinition)));
		// Cells 1 to 5 use prefabs loaded from the sub-theme's folder under Tiles/NewYork.
		Assert.All(run.m_cells.Skip(1).Take(5), c => Assert.Same(Resources.Load("Tiles/NewYork/" + subTheme + "/" + c.CellModel.name), c.CellModel.m_Prefab));
	}
}
