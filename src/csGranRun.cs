/*
 * Builds and recycles the endless track of cells the player rides along, creating each cell's
 * model, coins, powerups and obstacles from pooled prefabs, and runs the per-frame game loop.
 * Cells are queued as tile definitions in GameData.TileSpawnList, which CreateNewCellsIfNeeded
 * tops up with straight tiles or AGSegmentManager.AddSegments calls. CreateNextCell turns the
 * queue into linked stCell entries in m_cells, and InitializeTile builds them lazily once they
 * fall within the first six entries. Cells behind the player are released. The run lifecycle
 * methods clear all or part of the cells and the spawn queue, then force a rebuild, and most
 * shared state lives in the static GameData. Local notifications are rescheduled whenever the app
 * pauses or regains focus.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using System;

public class csGranRun : MonoBehaviour
{
    /// <summary>
    /// Inspector slot for the skybox; CreateCells assigns this material to RenderSettings.skybox on
    /// every track build.
    /// </summary>
    [System.Serializable]
    public class GranRunThemePack
    {
        public Material SkyboxMaterial;
    }

    /// <summary>
    /// Prefab slots that GetPowerupGameObject maps PowerUpType values onto; an empty slot means
    /// that powerup type is silently not spawned.
    /// </summary>
    [System.Serializable]
    public class Powerups
    {
        public GameObject MagnetPrefab;
        public GameObject ScoreMultiplierPrefab;
        public GameObject MonthlyCollectable;
        public GameObject MysteryBox;
        public GameObject DoubleJump;
    }

    /// <summary>
    /// Prefab slots that CreateMeshForObstacleType and GetRandomBus map obstacle types onto. Each
    /// bus length has four colour variants (plain, Blue, Yellow, Red), and GetRandomBus picks among
    /// them uniformly.
    /// </summary>
    [System.Serializable]
    public class GranRunObstacles
    {
        public GameObject SceneryBus;
        public GameObject SceneryBusMini;
        public GameObject SceneryBusBendy;
        public GameObject SceneryBusBendyDouble;
        public GameObject SceneryBusBendyTriple;
        public GameObject SceneryBusBendyQuad;
        public GameObject SceneryBusBendyFive;

        public GameObject SceneryBusBlue;
        public GameObject SceneryBusBendyBlue;
        public GameObject SceneryBusBendyDoubleBlue;
        public GameObject SceneryBusBendyTripleBlue;
        public GameObject SceneryBusBendyQuadBlue;
        public GameObject SceneryBusBendyFiveBlue;

        public GameObject SceneryBusRed;
        public GameObject SceneryBusBendyRed;
        public GameObject SceneryBusBendyDoubleRed;
        public GameObject SceneryBusBendyTripleRed;
        public GameObject SceneryBusBendyQuadRed;
        public GameObject SceneryBusBendyFiveRed;

        public GameObject SceneryBusYellow;
        public GameObject SceneryBusBendyYellow;
        public GameObject SceneryBusBendyDoubleYellow;
        public GameObject SceneryBusBendyTripleYellow;
        public GameObject SceneryBusBendyQuadYellow;
        public GameObject SceneryBusBendyFiveYellow;

        public GameObject ScenerySafeBus;
        public GameObject ScenerySafeBusBlue;
        public GameObject ScenerySafeBusRed;
        public GameObject ScenerySafeBusYellow;

        public GameObject SceneryBollard;
        public GameObject SceneryPipe;
        public GameObject SceneryPipeLong;
        public GameObject SceneryPipeChock;
        public GameObject SceneryRamp;
        public GameObject SceneryRamp2;
        public GameObject SceneryRoadSign;
        public GameObject SceneryTaxi;
        public GameObject SceneryTrafficCalmingMid;
        public GameObject SceneryTrafficCalmingSide;
        public GameObject SceneryTrafficCalmingSideMirror;
        public GameObject SceneryFence;
        public GameObject SceneryFenceDuck;
        public GameObject SceneryFenceJump;
		public GameObject SpringPlatform;
		public GameObject GrindSection;
		public GameObject GrindSectionUp;
		public GameObject GrindSectionDown;
		public GameObject GrindSectionHigh;
		public GameObject GrindSectionLeftToRight;
		public GameObject GrindSectionRightToLeft;
		public GameObject GrindSectionLeftToRightHigh;
		public GameObject GrindSectionRightToLeftHigh;
        public GameObject ArrowDuck;

        public GameObject GrindSectionLeftToRightKerb;
        public GameObject GrindSectionRightToLeftKerb;
        public GameObject GrindSectionDownKerb;
        public GameObject GrindSectionHighKerb;
        public GameObject GrindSectionKerb;
        public GameObject GrindSectionUpKerb;

        public GameObject SceneryAmericanFootballer;
        public GameObject SceneryBanana;
        public GameObject SceneryBurger;
        public GameObject SceneryCoffeDead;
        public GameObject SceneryCoffeeWaving;
        public GameObject SceneryRoadWorks;
        public GameObject SceneryTrex;
        public GameObject SceneryFatMan;
    }

    /// <summary>
    /// One camera pose per menu screen, in the form ApplyCameraTransform and
    /// ApplyInstantCameraTransform consume (a position plus Euler angles).
    /// </summary>
    [System.Serializable]
    public class MenuCameraTransforms
    {
        public CutsceneCameraTransform MainMenu;
        public CutsceneCameraTransform Store;
        public CutsceneCameraTransform MoreCoins;
        public CutsceneCameraTransform Options;
        public CutsceneCameraTransform Costumes;
        public CutsceneCameraTransform Missions;
        public CutsceneCameraTransform Achievements;
    }

    /// <summary>
    /// Singleton accessor backed by _Instance; it stays null until Awake has run, and if several
    /// copies exist the last one to wake wins.
    /// </summary>
    public static csGranRun Instance
    {
        get { return _Instance; }
    }

    public GameObject m_StartTile;
    public GranRunThemePack HollywoodPack;
    public Powerups PowerupPrefabs;

    public GranRunObstacles Obstacles;

    const int CELL_POS_BEFORE_REMOVE = 1; //Amount of cells the player has to be past before removing to save on processing
    /// <summary>
    /// Ordered track of live cells: index 0 is the oldest, and new cells are appended at the end by
    /// CreateNextCell. CreateNewCellsIfNeeded uses the player's index in this list to decide what
    /// to recycle.
    /// </summary>
    public List<stCell> m_cells = new List<stCell>();
    public GamePlayer m_GamePlayer;
    public GameCoinManager m_CoinManager;
    private CameraAttachment m_CameraTrail;

    GameObject m_CutsceneTileAnimationObject;

    public MenuCameraTransforms MenuCamTransforms;
    /// <summary>
    /// Pool that PowerUpType.Random placements draw from, with each entry equally likely.
    /// </summary>
    PowerUpType[] randomPowerupsForSpawn = new PowerUpType[] { PowerUpType.Magnet, PowerUpType.ScoreMultiplier, PowerUpType.DoubleJump };

    /// <summary>
    /// Seconds of unpaused play since the last powerup passed the spawn roll. CreatePowerups uses
    /// it to force a spawn after 25 s and to block one within 9 s of the previous.
    /// </summary>
    private float timeSincePowerupSpawned = 0f;

    /// <summary>
    /// Message bodies for the scheduled local notifications; each notification picks one uniformly
    /// at random.
    /// </summary>
    string[] notifs = new string[]
    {
        "Time to jump back in the saddle!",
        "You're missing out on the ride of your life!",
        "Come back to Bike Blast, we wheely miss you!",
        "Let's go for a ride!",
        "Get geared up for Bike Blast!",
        "Make like a wheel and roll on over to Bike Blast!",
        "Skid on over to Bike Blast!"
    };

    private static csGranRun _Instance;
    /// <summary>
    /// Registers the singleton before any Start runs, so other scripts can use Instance from their
    /// own Start.
    /// </summary>
    void Awake()
    {
        _Instance = this;
    }

    // Use this for initialization
    void Start()
    {
        //Log notification string if coming from notif
        string s = AVAndroidInterface.Notification.GetNotificationString();
        // A non-empty string means the app was opened from a notification, so that text is logged
        // as an analytics event; an empty string logs nothing.
        if (s != string.Empty)
            GoogleAnalytics.Instance.LogEvent("Notifications","local",s,0);
        AVSharedScripts.AVFacebook a = AVSharedScripts.AVFacebook.Instance;
        // Seeds the spendable gem, coin and helmet counters from the saved player totals before
        // anything can change them.
        GameData.GemsToSpend = PlayerData.Gems;
        GameData.CoinsToSpend = PlayerData.Coins;
        GameData.HelmetQuantity = PlayerData.Helmet;
        // Tile and segment definitions must be loaded before CreateCells below, because the forced
        // cell creation asks the segment manager for segments.
        AVTileLoader.Load("ServerData_tiles");
        AVSegmentLoader.Load("ServerData_segments");

        DrawingSettings.DetectDimensions();

        // Missions are loaded and the current set selected here; StartNewGame reselects the set
        // for each run.
        Mission.LoadAll();
        Mission.UpdateCurrentMissionSet();

        // Pre-creates a pool of 200 coins that CreateCoins and CreateCoinsFromObstacle draw from
        // with SpawnCoin.
        m_CoinManager.CreateCoins(200); //Create coin pool

        // Players who have not finished the tutorial start on the tutorial sub-theme, which also
        // stops CreateCells from seeding its first straight tile.
        if (!PlayerData.CompletedTutorial)
        {
            GameData.CurrentSubTheme = enCellSubTheme.Tutorial;
        }

        // The flight and boost flags are cleared before the first build because CreateCellModel
        // reads SpawnFlightTiles to choose glider tiles for Run cells.
        GameData.SpawnFlightTiles = false;
        GameData.SpawnFlightTiles2 = false;
        GameData.SpawnBoostTiles = false;
        
        CreateCells();
        // Reset after the initial build, so any drop that Hill_Down cells added to the vertical
        // offset during it is discarded.
        GameData.tileOffsetY = 0;

        Application.targetFrameRate = 60;

        GameAudioController.PlayAmbientStreet();
        NMenuManager.Manager.m_MissionComplete.SetBarExternal();

        // Counts app launches; it is separate from PlayerData.RunsDone, which StartNewGame
        // increments per run.
        PlayerData.NumTimesPlayed++;

        AVGameCenterUnity.SignIn();

        AVAdMobManager.Instance.ToString();
    }

    /// <summary>
    /// With fromCoroutine the model is built at the end of the current frame instead of
    /// immediately; fromMenu is passed through to the player in both cases.
    /// </summary>
    public void CreateCharacter(bool fromCoroutine = false,bool fromMenu = false)
    {
        if (!fromCoroutine)
        {
            m_GamePlayer.CreateCharacterModel(fromMenu);
        }
        else
        {
            StartCoroutine(CreateChar(fromMenu));
        }
    }

    /// <summary>
    /// Waits for WaitForEndOfFrame, i.e. until after this frame has rendered, then builds the
    /// character model.
    /// </summary>
    private System.Collections.IEnumerator CreateChar(bool fromMenu)
    {
        yield return new WaitForEndOfFrame();
        m_GamePlayer.CreateCharacterModel(fromMenu);
    }

    public void StopObstacleSounds()
    {
        for (int i = 0; i < m_cells.Count; i++)
        {
            m_cells[i].StopSounds();
        }
    }

    /// <summary>
    /// Returns the transform of the first obstacle, in m_cells order, that contains pos, or null.
    /// The tiny Physics.CheckSphere acts as a cheap early-out: cells are only queried when some
    /// collider overlaps the point at all.
    /// </summary>
    public Transform CheckIfCollides(Vector3 pos)
    {
        if (Physics.CheckSphere(pos, 0.001f))
        {
            for (int i = 0; i < m_cells.Count; i++)
            {
                Transform t = m_cells[i].CheckIfCollideWithAnObstacle(pos);
                if (t != null)
                {
                    return t;
                }
            }
        }
        return null;
    }

    public void StopObstacleMovement()
    {
        for (int i = 0; i < m_cells.Count; i++)
        {
            m_cells[i].StopMovement();
        }
    }

    /// <summary>
    /// Besides every cell's obstacles, it also mutes or unmutes the player's rocket sound.
    /// </summary>
    public void MuteObstacles(bool mute)
    {
        for (int i = 0; i < m_cells.Count; i++)
        {
            m_cells[i].Mute(mute);
        }
        m_GamePlayer.MuteRocket(mute);
    }

    public void PauseObstacleAudio(bool paused)
    {
        for (int i = 0; i < m_cells.Count; i++)
        {
            m_cells[i].Pause(paused);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // The segment manager is ticked every frame, whatever the game state or pause flag.
        AGSegmentManager.Update();

        // Shift+P leaves testing mode and loads the scene named Editor.
        if (REUtility.ShiftHeld() && Input.GetKeyDown(KeyCode.P))
        {
            //Switch to editor
            REMain.IsInTestingMode = false;
            Application.LoadLevel("Editor");
        }

        // Gameplay only runs in the Playing state; coins keep updating while paused, but the
        // player, cells, trash dumpers and powerup timer stop.
        if (GameData.GameState == GameState.Playing)
        {
            m_CoinManager.OnUpdate();

            if (!GameData.IsPaused)
            {
                // Only unpaused playing time counts toward the powerup spacing rules in
                // CreatePowerups.
                timeSincePowerupSpawned += Time.deltaTime;
                m_GamePlayer.OnUpdate();
                for (int i = 0; i < m_cells.Count; i++)
                {
                    m_cells[i].OnUpdate();
                }

                AGTrashDumperManager.OnUpdate();
            }

            CreateNewCellsIfNeeded(false); //We do this so the cell doesnt get created in the middle of the ramp
        }

        // Holding comma lowers REMain.TestingSpeed by 0.2 per second, down to a floor of 0.4; for
        // example, one second at 0.5 gives 0.4.
        if (Input.GetKey(KeyCode.Comma))
        {
            REMain.TestingSpeed -= 0.2f*Time.deltaTime;
            REMain.TestingSpeed = Mathf.Max(REMain.TestingSpeed, 0.4f);
        }

        // Holding period raises REMain.TestingSpeed by 0.2 per second, up to a cap of 0.8.
        if (Input.GetKey(KeyCode.Period))
        {
            REMain.TestingSpeed += 0.2f*Time.deltaTime;
            REMain.TestingSpeed = Mathf.Min(REMain.TestingSpeed, 0.8f);
        }
    }


    /// <summary>
    /// Convenience overload that tweens the main camera to the pose over 0.5 seconds.
    /// </summary>
    public void ApplyCameraTransform(CutsceneCameraTransform trans)
    {
      this.ApplyCameraTransform(trans, 0.5f);
    }

    /// <summary>
    /// Snaps the main camera to the pose. By default the snap is deferred to the end of the frame,
    /// so it overrides any camera movement made earlier in that frame.
    /// </summary>
    public void ApplyInstantCameraTransform(CutsceneCameraTransform trans, bool useCoroutine = true)
    {
        if (!useCoroutine)
        {
            Camera.main.gameObject.transform.position = trans.CamPosition;
            Camera.main.gameObject.transform.rotation = Quaternion.Euler(trans.CamRotation);
        }
        else
        {
            StartCoroutine(LateCameraMove(trans));
        }
    }

    /// <summary>
    /// Waits until after this frame has rendered, then sets the main camera's position and
    /// rotation, converting CamRotation from Euler angles.
    /// </summary>
    private System.Collections.IEnumerator LateCameraMove(CutsceneCameraTransform trans)
    {
        yield return new WaitForEndOfFrame();
        Camera.main.gameObject.transform.position = trans.CamPosition;
        Camera.main.gameObject.transform.rotation = Quaternion.Euler(trans.CamRotation);
    }

    /// <summary>
    /// Starts ease-out position and rotation tweens on the main camera, both lasting time seconds.
    /// A new call replaces the target of any tween already running on the camera.
    /// </summary>
    public void ApplyCameraTransform(CutsceneCameraTransform trans, float time)
    {
        TweenPosition tp = TweenPosition.Begin(Camera.main.gameObject, time, trans.CamPosition);
        tp.method = UITweener.Method.EaseOut;
        TweenRotation tr = TweenRotation.Begin(Camera.main.gameObject, time, Quaternion.Euler(trans.CamRotation));
        tr.method = UITweener.Method.EaseOut;
    }

    /// <summary>
    /// Builds a fresh track from the origin: it forces the New York theme, loads its environment
    /// and adds a north-facing StartTile cell at y = 0. The StartTile goes in before the forced
    /// CreateNewCellsIfNeeded so the new cells chain off its position and direction.
    /// </summary>
    void CreateCells()
    {
        GameData.CurrentTheme = enCellTheme.NewYork;
        GameData.ThemeChangeTimer = 30; //We set this to 30 so we dont need to sync the time until the method is called below.

        BMXEnvironmentManager.Instance.LoadEnvironment(GameData.CurrentTheme); //Load the theme on the first go.

        //Create the starting cell which is the ramp and then we just go straight off it.
        stCell StartCell = new stCell(Vector3.zero, enCellDir.North, enCellType.StartTile, null);
        StartCell.CellPosition.y = 0;
        m_cells.Add(StartCell);

        // The skybox always comes from HollywoodPack, whatever GameData.CurrentTheme says.
        RenderSettings.skybox = HollywoodPack.SkyboxMaterial;

        // Outside the tutorial, a straight empty tile is queued first, so the cell after the start
        // tile is always plain road.
        if (GameData.CurrentSubTheme != enCellSubTheme.Tutorial)
        {
            GameData.TileSpawnList.Add(AVTile.StraightEmpty);
        }

        //Create a bunch of cells to make sure we have cells to look at where we can do some sanity checks for our segments.
        CreateNewCellsIfNeeded(true);
    }

    /// <summary>
    /// Rebuilds the track around a continuing player. The Run start cell copies the theme of
    /// GameData.PlayerCurrentCell, which still points at the old, just-released cell until the last
    /// line reassigns it.
    /// </summary>
    public void CreateResurrectionCells()
    {
        DestroyAllCells();

        //Create the starting cell which is the ramp and then we just go straight off it.
        GameData.TileSpawnList.Clear();

        stCell StartCell = new stCell(Vector3.zero, enCellDir.North, enCellType.Run, null);
        // This must be read before PlayerCurrentCell is reassigned below; afterwards it would
        // refer to the new cell.
        StartCell.CellTheme = GameData.PlayerCurrentCell.CellTheme;
        StartCell.CellPosition.y = 0;
        m_cells.Add(StartCell);

        // Add a straight cell when dying to make it not instant death again...
        GameData.TileSpawnList.Add(AVTile.StraightEmpty);

        CreateNewCellsIfNeeded(true);

        // The player is placed on the new start cell, so the next non-forced pass counts cells
        // from index 0.
        GameData.PlayerCurrentCell = m_cells[0];
    }

    /// <summary>
    /// Keeps the spawn queue and the cell list filled, recycles cells behind the player and builds
    /// cells near the front. With ForceCreate, nothing is recycled, but new cells are always
    /// chained and built.
    /// </summary>
    void CreateNewCellsIfNeeded(bool ForceCreate)
    {
        // The queue is topped up while both the queue and the cell list hold at most six entries.
        // The cap of 100 iterations stops the loop if AddSegments adds nothing. While the player
        // is in the death-rocket state, only straight empty tiles are queued.
        for (int i = 0; GameData.TileSpawnList.Count <= 6 && m_cells.Count <= 6 && i < 100; i++)
        {
            if (m_GamePlayer.currentPlayerState == PlayerState.DeathRocket)
            {
                GameData.TileSpawnList.Add(AVTile.StraightEmpty);
            }
            else
            {
                AGSegmentManager.AddSegments(1);
            }
        }

        // The && binds tighter than the ||, so this reads (player at index 1 or later and
        // PlayerTimer above 0.5) or ForceCreate. If the player's cell is not in m_cells, IndexOf
        // returns -1 and only a forced call gets past.
        if ( m_cells.IndexOf(GameData.PlayerCurrentCell) >= CELL_POS_BEFORE_REMOVE && GameData.PlayerTimer > 0.5f || ForceCreate)
        {
            //First lets check which cells we can remove from the stack, since we removed all objects other than the actual ones that we can see
            //we have to assume that all previous cells, can be removed.
            if (!ForceCreate)
            {
                // Walks backward from the cell just before the player to index 0, so RemoveAt
                // never shifts an index still to be visited. For example, a player at index 2
                // causes indices 1 and 0 to be recycled, leaving the player at index 0.
                for (int i = m_cells.IndexOf(GameData.PlayerCurrentCell) - 1; i >= 0; i--)
                {
                    if (GameData.PlayerCurrentCell != m_cells[i])
                    {
                        RecycleCell(m_cells[i]);
                        m_cells.RemoveAt(i);
                    }
                }
            }

            //Now lets create new cells if needed
            int lastCellIndex = m_cells.Count;

            // CreateNextCell calls itself recursively, so this single call drains the whole spawn
            // queue into new cells, unless it stops at an unvisited branching cell.
            CreateNextCell(m_cells[lastCellIndex - 1], lastCellIndex);

            // Only the first six cells get models, coins and powerups. Cells further ahead wait
            // until recycling moves them into this window.
            for (int i = 0; i < 6 && i < m_cells.Count; i++)
            {
                InitializeTile(m_cells[i]);
            }

            // Obstacles are created only for the cells appended by the CreateNextCell call above,
            // which start at the old list length.
            for (int i = lastCellIndex; i < m_cells.Count; i++)
            {
                InitializeTileObstacles(m_cells[i]);
            }
        }
    }

    /// <summary>
    /// HasInitialized is set before building because CreateCellModel can call ClearUninitilized,
    /// which recycles uninitialised cells and re-enters this method. Setting the flag first keeps
    /// the cell from being recycled or built twice during its own build.
    /// </summary>
    void InitializeTile(stCell cell)
    {
        if (cell.HasInitialized == false)
        {
            cell.HasInitialized = true;
            CreateCellModel(cell);

            //Coins and powerups are initislied after a new cell is created so they are never in front of the player more than 3 cells away
            CreateCoins(cell);
            InitializeTilePowerups(cell);
        }
    }

    /// <summary>
    /// Guarded by its own flag, so obstacles are created only once per cell, independently of the
    /// model.
    /// </summary>
    void InitializeTileObstacles(stCell cell)
    {
        if (cell.HasInitializedObstacles == false)
        {
            CreateObstacles(cell);
            cell.HasInitializedObstacles = true;
        }
    }

    /// <summary>
    /// Guarded by its own flag, so a cell rolls for powerups at most once.
    /// </summary>
    void InitializeTilePowerups(stCell cell)
    {
        if (cell.HasInitializedPowerups == false)
        {
            CreatePowerups(cell);
            cell.HasInitializedPowerups = true;
        }
    }


    /// <summary>
    /// Appends the next queued tile as a new cell after previous, then recurses until the queue is
    /// empty. It returns false without adding a cell if previous is a branching cell not yet
    /// visited, or if the queue is empty.
    /// </summary>
    bool CreateNextCell(stCell previous, int cellCount)
    {
        // A cell with a secondary direction is a fork: nothing is chained after it until the
        // player has visited it.
        if (previous.Visited == false && previous.CellDirectionSecondary != enCellDir.None)
        {
            return false;
        }

        AVTile nextTileDefinition = AVTile.StraightEmpty;
        // The queue is consumed from the front, so tiles are placed in the order they were queued.
        if (GameData.TileSpawnList.Count > 0)
        {
            nextTileDefinition = GameData.TileSpawnList[0];
            GameData.TileSpawnList.RemoveAt(0);
        }
        else
        {
            return false;
        }
        
        // The new cell sits one CellLength further along the previous cell's direction; for
        // example, North adds CellLength to z, and West subtracts it from x.
        Vector3 newCellPosition = previous.CellPosition;
        switch (previous.CellDirection)
        {
            case enCellDir.North:
                newCellPosition.z += stCell.CellLength;
                break;
            case enCellDir.South:
                newCellPosition.z -= stCell.CellLength;
                break;
            case enCellDir.East:
                newCellPosition.x += stCell.CellLength;
                break;
            case enCellDir.West:
                newCellPosition.x -= stCell.CellLength;
                break;
        }

        if (previous != null)
        {
            switch (previous.CellType)
            {
                case enCellType.StartTile:
                    newCellPosition.y += 0;
                    break;
                case enCellType.Run:
                    newCellPosition.y += 0;
                    break;
                // A downhill tile lowers the next cell by 10 and accumulates the same drop in
                // GameData.tileOffsetY. In the death-rocket state the track stays level.
                case enCellType.Hill_Down:
                    if (m_GamePlayer.currentPlayerState != PlayerState.DeathRocket)
                    {
                        newCellPosition.y += -10;
                        GameData.tileOffsetY += -10;
                    }
                    else
                    {
                        newCellPosition.y += 0;
                    }
                    break;
                case enCellType.Mega_Ramp_Start:
                    newCellPosition.y += 0;
                    break;
            }
        }

        // The cell is constructed facing North, then given previous's direction on the lines
        // below, so the whole chain keeps one heading.
        stCell newCell = new stCell(newCellPosition, enCellDir.North /*To start off with*/, nextTileDefinition.Type, previous);
        newCell.TileDefinition = nextTileDefinition;
        newCell.CellTheme = GameData.CurrentTheme;
        newCell.CellDirection = previous.CellDirection;
        newCell.Previous = previous;

        // Links both cells through the pair of opposite neighbour slots for that heading; for
        // example, heading North sets previous.NeighbourN and newCell.NeighbourS.
        if (previous.CellDirection == enCellDir.North)
        {
            previous.NeighbourN = newCell;
            newCell.NeighbourS = previous;
        }
        if (previous.CellDirection == enCellDir.South)
        {
            previous.NeighbourS = newCell;
            newCell.NeighbourN = previous;
        }
        if (previous.CellDirection == enCellDir.East)
        {
            previous.NeighbourE = newCell;
            newCell.NeighbourW = previous;
        }
        if (previous.CellDirection == enCellDir.West)
        {
            previous.NeighbourW = newCell;
            newCell.NeighbourE = previous;
        }
        
        m_cells.Add(newCell);

        CreateNextCell(newCell, cellCount + 1); //We do this so 3 cells are created in one frame when the character first spawns.

        return true;
    }

    /// <summary>
    /// Full rebuild: every cell is released and CreateCells starts over from the origin, without
    /// resetting run data.
    /// </summary>
    public void RecreateCells()
    {
        DestroyAllCells(); //First destroy all the cells

        CreateCells(); //Now recreate them
    }

    /// <summary>
    /// Discards the spawn queue and every cell not yet built, except the player's, then forces a
    /// rebuild. CreateCellModel calls it right after a sub-theme change, so the rebuild happens
    /// after the new sub-theme is set.
    /// </summary>
    public void ClearUninitilized()
    {
        GameData.TileSpawnList.Clear();
        AGTrashDumperManager.Release();
        for (int i = m_cells.Count - 1; i >= 0; i--)
        {
            // Cells that already have a model stay, so the scenery the player can see is kept.
            if (m_cells[i] != GameData.PlayerCurrentCell && !m_cells[i].HasInitialized)
            {
                RecycleCell(m_cells[i]);
                m_cells.RemoveAt(i);
            }
        }
        GameData.TileSpawnList.Clear();

        CreateNewCellsIfNeeded(true);
    }

    /// <summary>
    /// Clears the flight and boost flags, then keeps only the player's current cell and rebuilds
    /// ahead of it, starting with one straight empty tile.
    /// </summary>
    public void DestroyAndCreate()
    {
        GameData.SpawnFlightTiles = false;
        GameData.SpawnFlightTiles2 = false;
        GameData.SpawnBoostTiles = false;

        GameData.TileSpawnList.Clear();
        AGTrashDumperManager.Release();
        for (int i = m_cells.Count - 1; i >= 0; i--)
        {
            if (m_cells[i] != GameData.PlayerCurrentCell)
            {
                RecycleCell(m_cells[i]);
                m_cells.RemoveAt(i);
            }
        }
        GameData.TileSpawnList.Clear();
        // Seeding a straight tile gives the player a plain cell right after their current one.
        GameData.TileSpawnList.Add(AVTile.StraightEmpty);
        CreateNewCellsIfNeeded(true);
    }

    /// <summary>
    /// Asks every cell to drop obstacles near the player; the cells decide what counts as near.
    /// </summary>
    public void RemoveNearbyObstacles()
    {
        for (int i = m_cells.Count - 1; i >= 0; i--)
        {
            m_cells[i].RemoveObstaclesIfNear();
        }
    }

    /// <summary>
    /// Releases every cell and the trash dumpers and empties the spawn queue. m_cells is replaced
    /// with a new list, so any outside reference to the old list sees it empty.
    /// </summary>
    private void DestroyAllCells()
    {
        GameData.TileSpawnList.Clear();
        AGTrashDumperManager.Release();
        for (int i = m_cells.Count - 1; i >= 0; i--)
        {
            RecycleCell(m_cells[i]);
            m_cells.RemoveAt(i);
        }
        m_cells.Clear();

        m_cells = new List<stCell>();
    }

    void RecycleCell(stCell cell)
    {
        //Reset bits on cell so it can be used later
        cell.Release();
    }

    /// <summary>
    /// Creates one pooled mesh per obstacle definition in the cell's tile and wraps it in an
    /// AGObstacle. It also spawns that obstacle's coins as children of the obstacle's GameObject,
    /// so they follow it if it moves. A tile with no obstacle list gets nothing.
    /// </summary>
    void CreateObstacles(stCell cell)
    {
        if (cell.TileDefinition.Obstacles != null)
        {
            foreach (AGObstacleDefinition def in cell.TileDefinition.Obstacles)
            {
                AGObstacle obstacle = new AGObstacle(CreateMeshForObstacleType(def.Type), def, cell);
                cell.m_ObstacleList.Add(obstacle);

                for(int i = 0; i < def.CoinLocations.Length; i++)
                {
                    CreateCoinsFromObstacle(cell, obstacle.m_CachedTransform.gameObject, def.CoinLocations[i]);
                }
            }
        }
    }

    /// <summary>
    /// Places the tile's fixed coins at CoinLocations offset by the cell position, so the locations
    /// are relative to the cell. It then generates each coin curve. Nothing happens when the cell,
    /// its tile or CoinLocations is null.
    /// </summary>
    void CreateCoins(stCell cell)
    {
        if (cell != null && cell.TileDefinition != null && cell.TileDefinition.CoinLocations != null)
        {
            foreach (Vector3 pos in cell.TileDefinition.CoinLocations)
            {
                cell.m_Coins.Add(m_CoinManager.SpawnCoin(pos + cell.CellPosition));
            }

            for(int i = 0; i < cell.TileDefinition.CoinCurves.Length; i++)
            {
                // The speed argument is PlayerUpdateTimeMultiplier × (PlayerRunSpeed ÷ boostMult)
                // × 25; for example, multiplier 1, run speed 0.6 and boostMult 1 give 15.
                CoinCurveGenerator.GenerateCurve(cell.CellPosition + cell.TileDefinition.CoinCurves[i].Position,
                                                  ((m_GamePlayer.PlayerUpdateTimeMultiplier) * ((GameData.PlayerRunSpeed/m_GamePlayer.boostMult)))*25.0f,
                                                  cell, 
                                                  m_CoinManager, 
                                                  cell.TileDefinition.CoinCurves[i].MinCoins, 
                                                  cell.TileDefinition.CoinCurves[i].MaxCoins,
                                                  cell.TileDefinition.CoinCurves[i].JumpType,
                                                  cell.TileDefinition.CoinCurves[i].FromCenter,
                                                  m_GamePlayer.boostMult);
            }
        }
    }

    void CreateCoinsFromObstacle(stCell cell, GameObject parentObject, Vector3 pos)
    {
        cell.m_Coins.Add(m_CoinManager.SpawnCoin(pos, parentObject));
    }

    /// <summary>
    /// Picks a colour variant for the given bus length, with each variant equally likely; any type
    /// that is not a bus returns null.
    /// </summary>
    public GameObject GetRandomBus(AGObstacleType type)
    {
        // The integer form of Random.Range excludes its maximum, so randChoice is 0, 1, 2 or 3,
        // one per colour variant.
        int randChoice = UnityEngine.Random.Range(0, 4);

        switch (type)
        {
            case AGObstacleType.BUS:
                switch (randChoice)
                {
                    case 0:
                        return Obstacles.SceneryBus;
                    case 1:
                        return Obstacles.SceneryBusBlue;
                    case 2:
                        return Obstacles.SceneryBusYellow;
                    case 3:
                        return Obstacles.SceneryBusRed;
                }
                break;
            case AGObstacleType.BENDY_BUS:
                switch (randChoice)
                {
                    case 0:
                        return Obstacles.SceneryBusBendy;
                    case 1:
                        return Obstacles.SceneryBusBendyBlue;
                    case 2:
                        return Obstacles.SceneryBusBendyYellow;
                    case 3:
                        return Obstacles.SceneryBusBendyRed;
                }
                break;
            case AGObstacleType.BENDY_BUS_2:
                switch (randChoice)
            {
                case 0:
                    return Obstacles.SceneryBusBendyDouble;
                case 1:
                    return Obstacles.SceneryBusBendyDoubleBlue;
                case 2:
                return Obstacles.SceneryBusBendyDoubleYellow;
                case 3:
                    return Obstacles.SceneryBusBendyDoubleRed;
            }
            break;
            case AGObstacleType.BENDY_BUS_2_TRIPLE:
                switch (randChoice)
                {
                    case 0:
                        return Obstacles.SceneryBusBendyTriple;
                    case 1:
                        return Obstacles.SceneryBusBendyTripleBlue;
                    case 2:
                        return Obstacles.SceneryBusBendyTripleYellow;
                    case 3:
                        return Obstacles.SceneryBusBendyTripleRed;
                }
                break;
            case AGObstacleType.BENDY_BUS_2_QUAD:
                switch (randChoice)
                {
                    case 0:
                        return Obstacles.SceneryBusBendyQuad;
                    case 1:
                        return Obstacles.SceneryBusBendyQuadBlue;
                    case 2:
                        return Obstacles.SceneryBusBendyQuadYellow;
                    case 3:
                        return Obstacles.SceneryBusBendyQuadRed;
                }
                break;
            case AGObstacleType.BENDY_BUS_2_FIVE:
                switch (randChoice)
                {
                    case 0:
                        return Obstacles.SceneryBusBendyFive;
                    case 1:
                        return Obstacles.SceneryBusBendyFiveBlue;
                    case 2:
                        return Obstacles.SceneryBusBendyFiveYellow;
                    case 3:
                        return Obstacles.SceneryBusBendyFiveRed;
                }
                break;
            case AGObstacleType.SAFE_BUS:
                switch (randChoice)
                {
                    case 0:
                        return Obstacles.ScenerySafeBus;
                    case 1:
                        return Obstacles.ScenerySafeBusBlue;
                    case 2:
                        return Obstacles.ScenerySafeBusYellow;
                    case 3:
                        return Obstacles.ScenerySafeBusRed;
                }
                break;
        }

        return null;
    }

    /// <summary>
    /// Maps an obstacle type to a pooled instance of its prefab. Bus types go through GetRandomBus
    /// for a random colour, while the mini bus always uses one prefab.
    /// </summary>
    AVManagedGameObject CreateMeshForObstacleType(AGObstacleType type)
    {
        //Figure out which game object type that we need to make based on the AGObstacleType above

        switch (type)
        {
            case AGObstacleType.BUS:
                return PoolingManager.Create(GetRandomBus(type));
            case AGObstacleType.BUS_MINI:
                return PoolingManager.Create(Obstacles.SceneryBusMini);
            case AGObstacleType.BENDY_BUS:
                return PoolingManager.Create(GetRandomBus(type));
            case AGObstacleType.BENDY_BUS_2:
                return PoolingManager.Create(GetRandomBus(type));
            case AGObstacleType.BENDY_BUS_2_TRIPLE:
                return PoolingManager.Create(GetRandomBus(type));
            case AGObstacleType.BENDY_BUS_2_QUAD:
                return PoolingManager.Create(GetRandomBus(type));
            case AGObstacleType.BENDY_BUS_2_FIVE:
                return PoolingManager.Create(GetRandomBus(type));
            case AGObstacleType.SAFE_BUS:
                return PoolingManager.Create(GetRandomBus(type));
            case AGObstacleType.BOLLARD:
                return PoolingManager.Create(Obstacles.SceneryBollard);
            case AGObstacleType.PIPE:
                return PoolingManager.Create(Obstacles.SceneryPipe);
            case AGObstacleType.PIPE_LONG:
                return PoolingManager.Create(Obstacles.SceneryPipeLong);
            case AGObstacleType.PIPE_CHOCK:
                return PoolingManager.Create(Obstacles.SceneryPipeChock);
		    case AGObstacleType.SPRING_PLATFORM:
                        return PoolingManager.Create(Obstacles.SpringPlatform);
		    case AGObstacleType.GRIND_SECTION:
		    		return PoolingManager.Create(Obstacles.GrindSection);
		    case AGObstacleType.GRIND_SECTION_UP:
		    		return PoolingManager.Create(Obstacles.GrindSectionUp);
		    case AGObstacleType.GRIND_SECTION_DOWN:
		    		return PoolingManager.Create(Obstacles.GrindSectionDown);
		    case AGObstacleType.GRIND_SECTION_HIGH:
		    		return PoolingManager.Create(Obstacles.GrindSectionHigh);
		    case AGObstacleType.GRIND_SECTION_LEFT_RIGHT:
		    		return PoolingManager.Create(Obstacles.GrindSectionLeftToRight);
		    case AGObstacleType.GRIND_SECTION_LEFT_RIGHT_HIGH:
		    		return PoolingManager.Create(Obstacles.GrindSectionLeftToRightHigh);
		    case AGObstacleType.GRIND_SECTION_RIGHT_LEFT:
		    		return PoolingManager.Create(Obstacles.GrindSectionRightToLeft);
		    case AGObstacleType.GRIND_SECTION_RIGHT_LEFT_HIGH:
		    		return PoolingManager.Create(Obstacles.GrindSectionRightToLeftHigh);
            case AGObstacleType.RAMP:
                return PoolingManager.Create(Obstacles.SceneryRamp);
            case AGObstacleType.ROAD_SIGN:
                return PoolingManager.Create(Obstacles.SceneryRoadSign);
            case AGObstacleType.TAXI:
                return PoolingManager.Create(Obstacles.SceneryTaxi);
            case AGObstacleType.TRAFFIC_CALM_MID:
                return PoolingManager.Create(Obstacles.SceneryTrafficCalmingMid);
            case AGObstacleType.TRAFFIC_CALM_SIDE:
                return PoolingManager.Create(Obstacles.SceneryTrafficCalmingSide);
            case AGObstacleType.TRAFFIC_CALM_SIDE_MIRROR:
                return PoolingManager.Create(Obstacles.SceneryTrafficCalmingSideMirror);
            case AGObstacleType.AMERICAN_FOOTBALLER:
                return PoolingManager.Create(Obstacles.SceneryAmericanFootballer);
            case AGObstacleType.BANANA:
                return PoolingManager.Create(Obstacles.SceneryBanana);
            case AGObstacleType.BURGER:
                return PoolingManager.Create(Obstacles.SceneryBurger);
            case AGObstacleType.COFFEE_DEAD:
                return PoolingManager.Create(Obstacles.SceneryCoffeDead);
            case AGObstacleType.COFFEE_WAVING:
                return PoolingManager.Create(Obstacles.SceneryCoffeeWaving);
            case AGObstacleType.ROAD_WORKS:
                return PoolingManager.Create(Obstacles.SceneryRoadWorks);
            case AGObstacleType.TREX:
                return PoolingManager.Create(Obstacles.SceneryTrex);
            case AGObstacleType.FAT_MAN:
                return PoolingManager.Create(Obstacles.SceneryFatMan);
            case AGObstacleType.FENCE:
                return PoolingManager.Create(Obstacles.SceneryFence);
            case AGObstacleType.FENCE_DUCK:
                return PoolingManager.Create(Obstacles.SceneryFenceDuck);
            case AGObstacleType.FENCE_JUMP:
                return PoolingManager.Create(Obstacles.SceneryFenceJump);
            case AGObstacleType.ARROW_DUCK:
                return PoolingManager.Create(Obstacles.ArrowDuck);
            case AGObstacleType.GRIND_SECTION_LEFT_RIGHT_KERB:
                return PoolingManager.Create(Obstacles.GrindSectionLeftToRightKerb);
            case AGObstacleType.GRIND_SECTION_RIGHT_LEFT_KERB:
                return PoolingManager.Create(Obstacles.GrindSectionRightToLeftKerb);
            case AGObstacleType.GRIND_SECTION_DOWN_KERB:
                return PoolingManager.Create(Obstacles.GrindSectionDownKerb);
            case AGObstacleType.GRIND_SECTION_HIGH_KERB:
                return PoolingManager.Create(Obstacles.GrindSectionHighKerb);
            case AGObstacleType.GRIND_SECTION_KERB:
                return PoolingManager.Create(Obstacles.GrindSectionKerb);
            case AGObstacleType.GRIND_SECTION_UP_KERB:
                return PoolingManager.Create(Obstacles.GrindSectionUpKerb);
        }

        // A type with no case here returns null without touching the pool.
        return null;
    }

    /// <summary>
    /// Chains the array in order after previousCell along one heading. Each cell's Previous and
    /// neighbour slots point back, and the prior cell points forward. For example, North with [a,
    /// b] gives start.N = a, a.S = start, a.N = b and b.S = a.
    /// </summary>
    void LinkCells(stCell[] cellsToLink, stCell previousCell, enCellDir direction)
    {
        for (int i = 0; i < cellsToLink.Length; i++)
        {
            cellsToLink[i].Previous = previousCell;
            switch (direction)
            {
                case enCellDir.North:
                    cellsToLink[i].NeighbourS = previousCell;
                    previousCell.NeighbourN = cellsToLink[i];
                    break;
                case enCellDir.East:
                    cellsToLink[i].NeighbourW = previousCell;
                    previousCell.NeighbourE = cellsToLink[i];
                    break;
                case enCellDir.South:
                    cellsToLink[i].NeighbourN = previousCell;
                    previousCell.NeighbourS = cellsToLink[i];
                    break;
                case enCellDir.West:
                    cellsToLink[i].NeighbourE = previousCell;
                    previousCell.NeighbourW = cellsToLink[i];
                    break;
            }

            previousCell = cellsToLink[i];
        }
    }

    /// <summary>
    /// True when the cell has a neighbour on the side opposite its heading, i.e. the side it was
    /// entered from; a cell with no direction returns false.
    /// </summary>
    bool IsStraightCell(stCell cell)
    {
        switch (cell.CellDirection)
        {
            case enCellDir.North:
                if (cell.NeighbourS != null)
                    return true;
                else
                    break;
            case enCellDir.East:
                if (cell.NeighbourW != null)
                    return true;
                else
                    break;
            case enCellDir.South:
                if (cell.NeighbourN != null)
                    return true;
                else
                    break;
            case enCellDir.West:
                if (cell.NeighbourE != null)
                    return true;
                else
                    break;
        }

        return false;
    }

    /// <summary>
    /// Returns the Y rotation for a corner model and whether the turn is to the left, based on the
    /// heading and which side neighbour exists. For example, heading North with a West neighbour
    /// gives 270 and left, otherwise 90 and right. Any other direction gives 0 and right.
    /// </summary>
    float GetCornerCellRotation(stCell cell, out bool left)
    {
        if (cell.CellDirection == enCellDir.North)
        {
            if (cell.NeighbourW != null)
            {
                left = true;
                return 270.0f;
            }
            else
            {
                left = false;
                return 90.0f;
            }
        }
        else if (cell.CellDirection == enCellDir.East)
        {
            if (cell.NeighbourS != null)
            {
                left = false;
                return 180.0f;
            }
            else
            {
                left = true;
                return 0.0f;
            }
        }
        else if (cell.CellDirection == enCellDir.South)
        {
            if (cell.NeighbourW != null)
            {
                left = false;
                return 270.0f;
            }
            else
            {
                left = true;
                return 90.0f;
            }
        }
        else if (cell.CellDirection == enCellDir.West)
        {
            if (cell.NeighbourS != null)
            {
                left = true;
                return 180.0f;
            }
            else
            {
                left = false;
                return 0.0f;
            }
        }

        left = false;
        return 0.0f;
    }

    /// <summary>
    /// Returns the largest local X scale of the object and its direct children; grandchildren are
    /// not checked.
    /// </summary>
    float GetApproxXScale(AVManagedGameObject obj)
    {
        float lastXScale = obj.transform.localScale.x;

        for (int i = 0; i < obj.transform.childCount; i++)
        {
            float childXScale = obj.transform.GetChild(i).transform.localScale.x;
            if (childXScale > lastXScale)
                lastXScale = childXScale;
        }

        return lastXScale;
    }

    /// <summary>
    /// Going into the background reschedules all local notifications, so they count from the moment
    /// the app was last left.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            SetUpNotifications();
        }
    }
    
    /// <summary>
    /// Clears every pending notification first, so rescheduling never piles up duplicates. Weekend
    /// notifications use ids 0–9 and periodic ones ids 20–29.
    /// </summary>
    void SetUpNotifications()
    {
        AVAndroidInterface.Notification.ClearNotifications();
        ScheduleWeekendNotifications();
        SchedulePeriodicNotifications();
    }

    //Time is relative to now, in seconds
    void SetUpNotif(string title,string contents, int time, int id)
    {
        // Turns the relative delay into absolute Unix seconds, which StartNotification receives;
        // for example, a delay of 3600 becomes now plus one hour.
        time += (int)GetTime();
        AVAndroidInterface.Notification.StartNotification(time, title, contents, id);
    }

    /// <summary>
    /// Whole and fractional seconds elapsed since 1970-01-01 00:00 UTC, measured from
    /// DateTime.UtcNow.
    /// </summary>
    public static double GetTime()
    {
        TimeSpan span = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0);
        return span.TotalSeconds;
    }

    /// <summary>
    /// Regaining focus also reschedules, since the app may have come back without a pause callback.
    /// </summary>
    void OnApplicationFocus(bool focus)
    {
        if (focus)
        {
            SetUpNotifications();
        }
    }

    /// <summary>
    /// Schedules five Saturday and five Sunday notifications one week apart, at offsets of 0, 7,
    /// 14, 21 and 28 days. Each starts from the date AVUtility.GetNextOccurringDay returns for that
    /// weekday with a 12:05 time-of-day offset. Saturdays use ids 0–4 and Sundays ids 5–9, and
    /// every notification gets its own random message.
    /// </summary>
    void ScheduleWeekendNotifications()
    {
        DateTime saturdayDate = AVUtility.GetNextOccurringDay(DateTime.Now, DayOfWeek.Saturday, TimeSpan.FromHours(12)+TimeSpan.FromMinutes(5));
        SetUpNotif("Bike Blast", notifs[UnityEngine.Random.Range(0, notifs.Length)], (int)SecondsFromNow(saturdayDate), 0);
        SetUpNotif("Bike Blast", notifs[UnityEngine.Random.Range(0, notifs.Length)], (int)SecondsFromNow(saturdayDate + TimeSpan.FromDays(7)), 1);
        SetUpNotif("Bike Blast", notifs[UnityEngine.Random.Range(0, notifs.Length)], (int)SecondsFromNow(saturdayDate + TimeSpan.FromDays(14)), 2);
        SetUpNotif("Bike Blast", notifs[UnityEngine.Random.Range(0, notifs.Length)], (int)SecondsFromNow(saturdayDate + TimeSpan.FromDays(21)), 3);
        SetUpNotif("Bike Blast", notifs[UnityEngine.Random.Range(0, notifs.Length)], (int)SecondsFromNow(saturdayDate + TimeSpan.FromDays(28)), 4);

        DateTime sundayDate = AVUtility.GetNextOccurringDay(DateTime.Now, DayOfWeek.Sunday, TimeSpan.FromHours(12) + TimeSpan.FromMinutes(5));
        SetUpNotif("Bike Blast", notifs[UnityEngine.Random.Range(0, notifs.Length)], (int)SecondsFromNow(sundayDate), 5);
        SetUpNotif("Bike Blast", notifs[UnityEngine.Random.Range(0, notifs.Length)], (int)SecondsFromNow(sundayDate + TimeSpan.FromDays(7)), 6);
        SetUpNotif("Bike Blast", notifs[UnityEngine.Random.Range(0, notifs.Length)], (int)SecondsFromNow(sundayDate + TimeSpan.FromDays(14)), 7);
        SetUpNotif("Bike Blast", notifs[UnityEngine.Random.Range(0, notifs.Length)], (int)SecondsFromNow(sundayDate + TimeSpan.FromDays(21)), 8);
        SetUpNotif("Bike Blast", notifs[UnityEngine.Random.Range(0, notifs.Length)], (int)SecondsFromNow(sundayDate + TimeSpan.FromDays(28)), 9);
    }

    /// <summary>
    /// Schedules ten daily notifications at 13:10 local time with ids 20–29. If it is already later
    /// than 08:10, five hours before the slot, the first one moves to tomorrow. For example,
    /// calling at 09:00 starts tomorrow, while calling at 07:00 starts today.
    /// </summary>
    void SchedulePeriodicNotifications()
    {
        DateTime periodicNotificationTime = DateTime.Now.Date + TimeSpan.FromHours(13) + TimeSpan.FromMinutes(10);

        if (DateTime.Now > periodicNotificationTime - TimeSpan.FromHours(5))
            periodicNotificationTime += TimeSpan.FromDays(1);

        for (int i = 0; i < 10; i++)
        {
            ScheduleGenericNotificationWithTime(periodicNotificationTime + TimeSpan.FromDays(i), 20 + i);
        }
    }

    void ScheduleGenericNotificationWithTime(DateTime time, int id)
    {
        SetUpNotif("Bike Blast", notifs[UnityEngine.Random.Range(0, notifs.Length)], (int)SecondsFromNow(time), id);
    }

    /// <summary>
    /// Local-time difference truncated toward zero by the cast; a time already past gives a
    /// negative count.
    /// </summary>
    long SecondsFromNow(DateTime finalTime)
    {
        return (long)((finalTime - DateTime.Now).TotalSeconds);
    }

    /// <summary>
    /// Rolls for each powerup placement in the cell's tile and spawns the ones that pass.
    /// Daily-task letters use only their own chance. All other types also go through the spacing
    /// rules of timeSincePowerupSpawned. Nothing happens when the cell, its tile or its powerup
    /// list is null.
    /// </summary>
    void CreatePowerups(stCell cell)
    {
        if (cell != null && cell.TileDefinition != null && cell.TileDefinition.Powerups != null)
        {
            foreach (AVPowerupDefinition def in cell.TileDefinition.Powerups)
            {
                bool considerSpawn = false;

                if (def.Type == PowerUpType.DailyTaskLetter)
                {
                    // Random.Range(0, 100) returns 0–99, so the global chance of 100 always passes
                    // and a definition chance of c passes on c + 1 of the 100 values. Letters
                    // never touch the spacing timer.
                    if (UnityEngine.Random.Range(0, 100) <= (def.UseGlobalChance ? 100.0f : def.Chance))
                    {
                        considerSpawn = true;
                    }
                }
                else
                {
                    // Below run speed 0.7 the global chance is 15 ÷ max(speed, 0.4); for example,
                    // speed 0.5 gives 30 and speed 0.4 gives 37.5.
                    if (GameData.PlayerRunSpeed < 0.7f)
                    {
                        // A roll passes if the timer exceeds 25 s or the roll meets the chance.
                        // The spawn still needs more than 9 s since the last one, and only then is
                        // the timer reset. A failed placement leaves the timer running.
                        if (timeSincePowerupSpawned > 25.0f || UnityEngine.Random.Range(0, 100) <= (def.UseGlobalChance ? (15.0f / ((GameData.PlayerRunSpeed >= 0.4f) ? GameData.PlayerRunSpeed : 0.4f)) : def.Chance))
                        {
                            if(timeSincePowerupSpawned > 9.0f)
                            {
                                timeSincePowerupSpawned = 0.0f;
                                considerSpawn = true;
                            }
                        }
                    }
                    else
                    {
                        // At run speed 0.7 or above the global chance is 35 ÷ speed; for example,
                        // 0.7 gives 50 and 0.8 gives 43.75.
                        if (timeSincePowerupSpawned > 25.0f || UnityEngine.Random.Range(0, 100) <= (def.UseGlobalChance ? (35.0f / ((GameData.PlayerRunSpeed >= 0.4f) ? GameData.PlayerRunSpeed : 0.4f)) : def.Chance))
                        {
                            if (timeSincePowerupSpawned > 9.0f)
                            {
                                timeSincePowerupSpawned = 0.0f;
                                considerSpawn = true;
                            }
                        }
                    }
                }

                if (considerSpawn)
                {
                    // Fixed types spawn their own prefab at the definition position offset by the
                    // cell. Types without a prefab, such as the daily-task letter, add no
                    // PowerUpObject.
                    if (def.Type != PowerUpType.Random)
                    {
                        GameObject powerup = GetPowerupGameObject(def.Type);
                        if (powerup != null)
                        {
                            AVManagedGameObject managedPowerup = PoolingManager.Create(powerup, def.Position + cell.CellPosition, Quaternion.identity);
                            cell.PowerUps.Add(new PowerUpObject(managedPowerup, def.Type));
                        }

                        // The letter is placed through DailyTaskManager rather than the pool, at
                        // the same cell-relative position.
                        if(def.Type == PowerUpType.DailyTaskLetter)
                        {
                            DailyTaskManager.Manager.SpawnLetter(cell, def.Position + cell.CellPosition);
                        }
                    }
                    else
                    {
                        // A Random placement draws one type from randomPowerupsForSpawn and
                        // records that type, not Random, on the spawned object.
                        PowerUpType t = GetRandomPowerupIndexFromArray();
                        GameObject powerup = GetPowerupGameObject(t);
                        if (powerup != null)
                        {
                            AVManagedGameObject managedPowerup = PoolingManager.Create(powerup, def.Position + cell.CellPosition, Quaternion.identity);
                            cell.PowerUps.Add(new PowerUpObject(managedPowerup, t));
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns the prefab slot for a powerup type. Daily-task letters and any type without a case
    /// return null, which makes CreatePowerups skip the pooled object.
    /// </summary>
    GameObject GetPowerupGameObject(PowerUpType type)
    {
        switch (type)
        {
            case PowerUpType.DailyTaskLetter:
                return null;
            case PowerUpType.ScoreMultiplier:
                return PowerupPrefabs.ScoreMultiplierPrefab;
            case PowerUpType.Magnet:
                return PowerupPrefabs.MagnetPrefab;
            case PowerUpType.MonthlyCollectable:
                return PowerupPrefabs.MonthlyCollectable;
            case PowerUpType.MysteryBox:
                return PowerupPrefabs.MysteryBox;
            case PowerUpType.DoubleJump:
                return PowerupPrefabs.DoubleJump;
        }
        return null;
    }

    /// <summary>
    /// Uniform pick; the exclusive upper bound of the integer Random.Range keeps the index within
    /// the array.
    /// </summary>
    PowerUpType GetRandomPowerupIndexFromArray()
    {
        int randomIndex = UnityEngine.Random.Range(0, randomPowerupsForSpawn.Length);

        return randomPowerupsForSpawn[randomIndex];
    }

    /// <summary>
    /// Converts a value from one range to another.
    /// </summary>
    /// <param name="originalStart"></param>
    /// <param name="originalEnd"></param>
    /// <param name="newStart"></param>
    /// <param name="newEnd"></param>
    /// <param name="value"></param>
    /// <returns></returns>
    public static float ConvertRange(float originalStart, float originalEnd, // original range
                                    float newStart, float newEnd, // desired range
                                    float value) // value to convert
    {
        // Linear mapping; for example, mapping 5 from 0–10 onto 0–100 gives scale 10 and result
        // 50. Values outside the original range extrapolate. Equal originalStart and originalEnd
        // make the divisor zero, so the float result is infinite or NaN.
        float scale = (newEnd - newStart) / (originalEnd - originalStart);
        return (newStart + ((value - originalStart) * scale));
    }

    /// <summary>
    /// Spawns the pooled model for the cell's type at its position, rotated to face its heading.
    /// Some types also change GameData.CurrentSubTheme or spawn flags, and may call
    /// ClearUninitilized, which rebuilds the cells ahead from inside this call.
    /// </summary>
    void CreateCellModel(stCell cell)
    {
        //Do rotation depending on which direction we need to face the obstacle
        Quaternion rot = Quaternion.identity;

        // North, and any heading not listed, keeps the identity rotation; each other heading adds
        // a 90° step of Y rotation.
        switch (cell.CellDirection)
        {
            case enCellDir.East:
                rot = Quaternion.Euler(0, 90, 0);
                break;
            case enCellDir.South:
                rot = Quaternion.Euler(0, 180, 0);
                break;
            case enCellDir.West:
                rot = Quaternion.Euler(0, 270, 0);
                break;
        }

        switch (cell.CellType)
        {
            // First-time players get the other start tile variant.
            case enCellType.StartTile:
                if (!PlayerData.PlayedBefore)
                    cell.CellModel = PoolingManager.Create(BMXEnvironmentHelper.GetStartTile(true, cell), cell.CellPosition, rot);
                else
                    cell.CellModel = PoolingManager.Create(BMXEnvironmentHelper.GetStartTile(false, cell), cell.CellPosition, rot);
                break;
            // Run cells become glider tiles while the player is flying or after a mega ramp has
            // set SpawnFlightTiles. Otherwise the straight tile is told whether the next cell is
            // also a Run.
            case enCellType.Run:
                if (m_GamePlayer.currentPlayerState == PlayerState.Flying || GameData.SpawnFlightTiles)
                    cell.CellModel = PoolingManager.Create(BMXEnvironmentHelper.GetRandomGliderTile(cell), cell.CellPosition, rot);
                else
                    cell.CellModel = PoolingManager.Create(BMXEnvironmentHelper.GetRandomStraightTile(cell, cell.GetNextCell() != null && cell.GetNextCell().CellType == enCellType.Run), cell.CellPosition, rot);
                break;
            case enCellType.Small_Bridge:
                cell.CellModel = PoolingManager.Create(BMXEnvironmentHelper.GetSmallBridge(cell), cell.CellPosition, rot);
                break;
            case enCellType.Bridge:
                cell.CellModel = PoolingManager.Create(BMXEnvironmentHelper.GetCityBridge(cell, cell.CellType), cell.CellPosition, rot);
                break;
            case enCellType.Bridge_Left_Lane:
                cell.CellModel = PoolingManager.Create(BMXEnvironmentHelper.GetCityBridge(cell, cell.CellType), cell.CellPosition, rot);
                break;
            case enCellType.Bridge_Middle_Lane:
                cell.CellModel = PoolingManager.Create(BMXEnvironmentHelper.GetCityBridge(cell, cell.CellType), cell.CellPosition, rot);
                break;
            case enCellType.Bridge_Right_Lane:
                cell.CellModel = PoolingManager.Create(BMXEnvironmentHelper.GetCityBridge(cell, cell.CellType), cell.CellPosition, rot);
                break;
            case enCellType.Bridge_Two_Lane:
                cell.CellModel = PoolingManager.Create(BMXEnvironmentHelper.GetCityBridge(cell, cell.CellType), cell.CellPosition, rot);
                break;
            case enCellType.RoadBridge:
                cell.CellModel = PoolingManager.Create(BMXEnvironmentHelper.GetRoadBridge(cell, cell.CellType), cell.CellPosition, rot);
                break;
            case enCellType.Broken_Bridge:
                cell.CellModel = PoolingManager.Create(BMXEnvironmentHelper.GetBrokenBridge(cell, cell.CellType), cell.CellPosition, rot);
                break;
            case enCellType.Broken_Bridge_Center:
                cell.CellModel = PoolingManager.Create(BMXEnvironmentHelper.GetBrokenBridgeCenter(cell, cell.CellType), cell.CellPosition, rot);
                break;
            case enCellType.Broken_Bridge_Left:
                cell.CellModel = PoolingManager.Create(BMXEnvironmentHelper.GetBrokenBridgeLeft(cell, cell.CellType), cell.CellPosition, rot);
                break;
            case enCellType.Broken_Bridge_Right:
                cell.CellModel = PoolingManager.Create(BMXEnvironmentHelper.GetBrokenBridgeRight(cell, cell.CellType), cell.CellPosition, rot);
                break;
            case enCellType.Tunnel_Start:
                cell.CellModel = PoolingManager.Create(BMXEnvironmentHelper.GetTunnelStart(cell), cell.CellPosition, rot);
                // Entering from City or Tutorial switches to Park. Coming from any other sub-theme
                // switches to City and counts one VisitPark mission step.
                if (GameData.CurrentSubTheme == enCellSubTheme.City || GameData.CurrentSubTheme == enCellSubTheme.Tutorial)
                {
                    GameData.CurrentSubTheme = enCellSubTheme.Park;
                }
                else
                {
                    GameData.CurrentSubTheme = enCellSubTheme.City;
                    Mission.AddProgressToMissions(MissionType.VisitPark, 1);
                }
                // Queued and unbuilt cells are dropped so the track ahead is regenerated after the
                // sub-theme switch.
                ClearUninitilized();
                break;
            case enCellType.TutorialEnd: //This is pretty much a new run for the player, so we want to remove all cells, and in our removal logic we will remove all possible ones now
                cell.CellModel = PoolingManager.Create(BMXEnvironmentHelper.GetRandomStraightTile(cell, cell.GetNextCell() != null && cell.GetNextCell().CellType == enCellType.Run), cell.CellPosition, rot);
                GameData.CurrentSubTheme = enCellSubTheme.City;
                ClearUninitilized();
                break;
            case enCellType.Tunnel:
                cell.CellModel = PoolingManager.Create(BMXEnvironmentHelper.GetTunnelSection(cell), cell.CellPosition, rot);
                break;
            // Same toggling rule as Tunnel_Start: City or Tutorial becomes Park, anything else
            // becomes City and counts a park visit.
            case enCellType.Park_Gate:
                cell.CellModel = PoolingManager.Create(BMXEnvironmentHelper.GetParkGate(cell), cell.CellPosition, rot);
                if (GameData.CurrentSubTheme == enCellSubTheme.City || GameData.CurrentSubTheme == enCellSubTheme.Tutorial)
                {
                    GameData.CurrentSubTheme = enCellSubTheme.Park;
                }
                else
                {
                    GameData.CurrentSubTheme = enCellSubTheme.City;
                    Mission.AddProgressToMissions(MissionType.VisitPark, 1);
                }
                ClearUninitilized();
                break;
            case enCellType.Hill_Down:
                cell.CellModel = PoolingManager.Create(BMXEnvironmentHelper.GetRandomHillTile(cell), cell.CellPosition, rot);
                break;
            case enCellType.Mega_Ramp:
                cell.CellModel = PoolingManager.Create(BMXEnvironmentHelper.GetRandomMegaRampTile(cell), cell.CellPosition, rot);
                // From here, Run cells are built as glider tiles until a reset clears the flag.
                // The unbuilt cells are dropped so they get rebuilt under it.
                GameData.SpawnFlightTiles = true;
                ClearUninitilized();
                break;
            case enCellType.Mega_Ramp_Start:
                cell.CellModel = PoolingManager.Create(BMXEnvironmentHelper.GetRandomMegaRampStartTile(cell), cell.CellPosition, rot);
                break;
            case enCellType.Half_Pipe:
                cell.CellModel = PoolingManager.Create(BMXEnvironmentHelper.GetRandomHalfPipeTile(cell), cell.CellPosition, rot);
                break;
            case enCellType.Half_Pipe_End:
                cell.CellModel = PoolingManager.Create(BMXEnvironmentHelper.GetRandomHalfPipeEndTile(cell), cell.CellPosition, rot);
                break;
            case enCellType.City_Bridge_Start:
                cell.CellModel = PoolingManager.Create(BMXEnvironmentHelper.GetCityBridgeStart(cell), cell.CellPosition, rot);
                break;
            case enCellType.City_Bridge_End:
                cell.CellModel = PoolingManager.Create(BMXEnvironmentHelper.GetCityBridgeEnd(cell), cell.CellPosition, rot);
                break;
            case enCellType.Underpass_Start:
                cell.CellModel = PoolingManager.Create(BMXEnvironmentHelper.GetUnderpassStart(cell), cell.CellPosition, rot);
                break;
            case enCellType.City_Underpass_End:
                cell.CellModel = PoolingManager.Create(BMXEnvironmentHelper.GetCityUnderpassEnd(cell), cell.CellPosition, rot);
                // The sub-theme always ends as City; only arriving from a non-City, non-Tutorial
                // sub-theme counts a park visit and regenerates the cells ahead.
                if (GameData.CurrentSubTheme == enCellSubTheme.City || GameData.CurrentSubTheme == enCellSubTheme.Tutorial)
                {
                    GameData.CurrentSubTheme = enCellSubTheme.City;
                }
                else
                {
                    Mission.AddProgressToMissions(MissionType.VisitPark, 1);
                    GameData.CurrentSubTheme = enCellSubTheme.City;
                    ClearUninitilized();
                }
                break;
            case enCellType.Park_Underpass_End:
                cell.CellModel = PoolingManager.Create(BMXEnvironmentHelper.GetParkUnderpassEnd(cell), cell.CellPosition, rot);
                // The sub-theme always ends as Park; the cells ahead are regenerated only when
                // arriving from City or Tutorial.
                if (GameData.CurrentSubTheme == enCellSubTheme.City || GameData.CurrentSubTheme == enCellSubTheme.Tutorial)
                {
                    GameData.CurrentSubTheme = enCellSubTheme.Park;
                    ClearUninitilized();
                }
                else
                {
                    GameData.CurrentSubTheme = enCellSubTheme.Park;
                }
                break;
            case enCellType.Underpass_Tile:
                cell.CellModel = PoolingManager.Create(BMXEnvironmentHelper.GetUnderpassSection(cell), cell.CellPosition, rot);
                break;
        }
    }

    /// <summary>
    /// Sets the start tile for the game
    /// </summary>
    public void StartNewGame()
    {
        // Starts a run on the track already built. The sub-theme becomes Default after the
        // tutorial, whereas ResetData uses City.
        GameData.JustRun = true;

        if (PlayerData.CompletedTutorial)
        {
            GameData.CurrentSubTheme = enCellSubTheme.Default;
        }
        else
        {
            GameData.CurrentSubTheme = enCellSubTheme.Tutorial;
        }

        // Counts runs, separately from the launch counter kept in Start.
        PlayerData.RunsDone++;
        MenuPlay.PowerupFill.Reset();
        NMenuManager.Manager.ResetPlay();
        CreatePlayer();
        // Switching to Playing makes Update start driving the player, cells and coins on the next
        // frame.
        GameData.GameState = GameState.Playing;
        GameAudioController.PlayMainMusic();

        Mission.UpdateCurrentMissionSet();
        NMenuManager.Manager.m_MissionComplete.SetBarExternal();

        NMenuManager.Manager.HideDeathRocketTilt();
    }

    /// <summary>
    /// Starts a new game
    /// </summary>
    public void RunAgain()
    {
        // Flight and boost flags are cleared before rebuilding, so the new track starts with
        // ordinary Run tiles.
        GameData.SpawnBoostTiles = false;
        GameData.SpawnFlightTiles = false;
        GameData.SpawnFlightTiles2 = false;

        DestroyAllCells(); //First destroy all the cells
        // Run data and the segment manager are reset before CreateCells, so the forced rebuild
        // asks the reset segment manager for segments.
        ResetData();
        CreateCells(); //Now recreate them

        StartNewGame();
    }
    
    /// <summary>
    /// Removes all obstacles and coins from the world and relocates the player to the beginning
    /// Triggered when the player hits an obstacle
    /// </summary>
    public void EndGame()
    {
        DestroyAllCells(); //First destroy all the cells

        // The environment is unloaded here; CreateCells loads it again for the current theme on
        // the next line but one.
        BMXEnvironmentManager.Instance.UnloadEnvironment(GameData.CurrentTheme);
        ResetData();
        CreateCells(); //Now recreate them

        GameAudioController.PlayAmbientStreet();
    }

    /// <summary>
    /// Resets the segment manager, picks City or Tutorial depending on tutorial completion, and
    /// zeroes the run distance.
    /// </summary>
    private void ResetData()
    {
        AGSegmentManager.ResetData();

        if (PlayerData.CompletedTutorial)
        {
            GameData.CurrentSubTheme = enCellSubTheme.City;
        }
        else
        {
            GameData.CurrentSubTheme = enCellSubTheme.Tutorial;
        }

        GameData.DistanceThisRun = 0;
    }

    /// <summary>
    /// Scales fractional screen coordinates to pixels; for example, (0.25, 0.5, 0.5, 0.1) on an
    /// 800×600 screen gives a rect at (200, 300), 400 wide and 60 high.
    /// </summary>
    public static Rect screenRect(float tx, float ty, float tw, float th)
    {
        float RatioWidth = tx * Screen.width;
        float RatioHeight = ty * Screen.height;
        float RatioTotalWidth = tw * Screen.width;
        float RatioTotalHeight = th * Screen.height;
        return new Rect(RatioWidth, RatioHeight, RatioTotalWidth, RatioTotalHeight);
    }

    /// <summary>
    /// Delegates to the GamePlayer; StartNewGame calls it before switching to the Playing state.
    /// </summary>
    void CreatePlayer()
    {
        m_GamePlayer.CreatePlayer();
    }
}
