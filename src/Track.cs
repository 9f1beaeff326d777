using System;
using System.Collections.Generic;
using UnityEngine;

public enum enCellType
{
	StartTile, Run, Small_Bridge, Bridge, Bridge_Left_Lane, Bridge_Middle_Lane, Bridge_Right_Lane, Bridge_Two_Lane,
	RoadBridge, Broken_Bridge, Broken_Bridge_Center, Broken_Bridge_Left, Broken_Bridge_Right, Tunnel_Start, TutorialEnd,
	Tunnel, Park_Gate, Hill_Down, Mega_Ramp, Mega_Ramp_Start, Half_Pipe, Half_Pipe_End, City_Bridge_Start, City_Bridge_End,
	Underpass_Start, City_Underpass_End, Park_Underpass_End, Underpass_Tile
}

public enum enCellDir { None, North, South, East, West }
public enum enCellTheme { NewYork }
public enum enCellSubTheme { Default, City, Park, Tutorial }
public enum PlayerState { Riding, Flying, DeathRocket }
public enum PowerUpType { Magnet, ScoreMultiplier, DoubleJump, DailyTaskLetter, Random, MonthlyCollectable, MysteryBox }
public enum AVCoinCurveJumpType { Normal }

public enum AGObstacleType
{
	BUS, BUS_MINI, BENDY_BUS, BENDY_BUS_2, BENDY_BUS_2_TRIPLE, BENDY_BUS_2_QUAD, BENDY_BUS_2_FIVE, SAFE_BUS, BOLLARD, PIPE, PIPE_LONG,
	PIPE_CHOCK, SPRING_PLATFORM, GRIND_SECTION, GRIND_SECTION_UP, GRIND_SECTION_DOWN, GRIND_SECTION_HIGH, GRIND_SECTION_LEFT_RIGHT,
	GRIND_SECTION_LEFT_RIGHT_HIGH, GRIND_SECTION_RIGHT_LEFT, GRIND_SECTION_RIGHT_LEFT_HIGH, RAMP, ROAD_SIGN, TAXI, TRAFFIC_CALM_MID,
	TRAFFIC_CALM_SIDE, TRAFFIC_CALM_SIDE_MIRROR, AMERICAN_FOOTBALLER, BANANA, BURGER, COFFEE_DEAD, COFFEE_WAVING, ROAD_WORKS, TREX,
	FAT_MAN, FENCE, FENCE_DUCK, FENCE_JUMP, ARROW_DUCK, GRIND_SECTION_LEFT_RIGHT_KERB, GRIND_SECTION_RIGHT_LEFT_KERB,
	GRIND_SECTION_DOWN_KERB, GRIND_SECTION_HIGH_KERB, GRIND_SECTION_KERB, GRIND_SECTION_UP_KERB
}

public class AVTile
{
	public static AVTile StraightEmpty { get; } = new AVTile { Type = enCellType.Run };
	public enCellType Type;
	public List<AGObstacleDefinition> Obstacles;
	public List<Vector3> CoinLocations;
	public AVCoinCurve[] CoinCurves = new AVCoinCurve[0];
	public List<AVPowerupDefinition> Powerups;
}

public class AVCoinCurve
{
	public Vector3 Position;
	public int MinCoins;
	public int MaxCoins;
	public AVCoinCurveJumpType JumpType;
	public bool FromCenter;
}

public class AGObstacleDefinition
{
	public AGObstacleType Type;
	public Vector3 Position;
	public Vector3[] CoinLocations = new Vector3[0];
	public float Speed;
}

public class AVPowerupDefinition
{
	public PowerUpType Type;
	public bool UseGlobalChance;
	public float Chance;
	public Vector3 Position;
}

public class stCell
{
	public Vector3 CellPosition;
	public enCellType CellType;
	public enCellTheme CellTheme;
	public enCellDir CellDirection;
	public enCellDir CellDirectionSecondary;
	public bool Visited;
	public bool CheckedForMission;
	public bool HasInitialized;
	public bool HasInitializedObstacles;
	public bool HasInitializedPowerups;
	public AVTile TileDefinition;
	public stCell Previous;
	public stCell NeighbourN, NeighbourS, NeighbourE, NeighbourW;
	public List<AGObstacle> m_ObstacleList = new List<AGObstacle>();
	public List<GameCoin> m_Coins = new List<GameCoin>();
	public List<PowerUpObject> PowerUps = new List<PowerUpObject>();
	public AVManagedGameObject CellModel;

	public stCell(Vector3 position, enCellDir direction, enCellType type, stCell previous)
	{
		CellPosition = position;
		CellDirection = direction;
		CellType = type;
		Previous = previous;
	}

	public stCell GetNextCell() { return null; }
	public void OnUpdate() { }
	public void StopSounds() { }
	public void StopMovement() { }
	public void Mute(bool mute) { }
	public void Pause(bool paused) { }
	public Transform CheckIfCollideWithAnObstacle(Vector3 pos) { return null; }
	public void RemoveObstaclesIfNear() { }
	public void Release() { }
}

public class AGObstacle
{
	public Transform m_CachedTransform;
	public AGObstacle(AVManagedGameObject obj, AGObstacleDefinition definition, stCell cell) { }
}

public class AVManagedGameObject : MonoBehaviour
{
}

public static class PoolingManager
{
	public static AVManagedGameObject Create(GameObject prefab) { return null; }
	public static AVManagedGameObject Create(GameObject prefab, Vector3 position, Quaternion rotation) { return null; }
}

public class PowerUpObject
{
	public PowerUpObject(AVManagedGameObject obj, PowerUpType type) { }
}

public class GameCoin
{
}

public class GameCoinManager : MonoBehaviour
{
	public void CreateCoins(int count) { }
	public void OnUpdate() { }
	public GameCoin SpawnCoin(Vector3 position) { return null; }
	public GameCoin SpawnCoin(Vector3 position, GameObject parent) { return null; }
}

public static class CoinCurveGenerator
{
	public static void GenerateCurve(Vector3 position, float speed, stCell cell, GameCoinManager coinManager, int minCoins, int maxCoins, AVCoinCurveJumpType jumpType, bool fromCenter, float boostMult) { }
}

public class GamePlayer : MonoBehaviour
{
	public PlayerState currentPlayerState;
	public float PlayerUpdateTimeMultiplier = 1f;
	public float boostMult = 1f;
	public void CreatePlayer() { }
	public void CreateCharacterModel(bool fromMenu) { }
	public void OnUpdate() { }
	public void MuteRocket(bool mute) { }
}

public class CameraAttachment : MonoBehaviour
{
}

[Serializable]
public class CutsceneCameraTransform
{
	public Vector3 CamPosition;
	public Vector3 CamRotation;
}

public class DailyTaskManager : MonoBehaviour
{
	public static DailyTaskManager Manager { get; private set; }
	void Awake() { Manager = this; }
	public void SpawnLetter(stCell cell, Vector3 position) { }
}

public class BMXEnvironmentManager : MonoBehaviour
{
	public static BMXEnvironmentManager Instance { get; private set; }
	void Awake() { Instance = this; }
	public void LoadEnvironment(enCellTheme theme) { }
	public void UnloadEnvironment(enCellTheme theme) { }
}

public static class BMXEnvironmentHelper
{
	public static GameObject GetStartTile(bool firstTime, stCell cell) { return null; }
	public static GameObject GetRandomGliderTile(stCell cell) { return null; }
	public static GameObject GetRandomStraightTile(stCell cell, bool nextIsRun) { return null; }
	public static GameObject GetSmallBridge(stCell cell) { return null; }
	public static GameObject GetCityBridge(stCell cell, enCellType type) { return null; }
	public static GameObject GetRoadBridge(stCell cell, enCellType type) { return null; }
	public static GameObject GetBrokenBridge(stCell cell, enCellType type) { return null; }
	public static GameObject GetBrokenBridgeCenter(stCell cell, enCellType type) { return null; }
	public static GameObject GetBrokenBridgeLeft(stCell cell, enCellType type) { return null; }
	public static GameObject GetBrokenBridgeRight(stCell cell, enCellType type) { return null; }
	public static GameObject GetTunnelStart(stCell cell) { return null; }
	public static GameObject GetTunnelSection(stCell cell) { return null; }
	public static GameObject GetParkGate(stCell cell) { return null; }
	public static GameObject GetRandomHillTile(stCell cell) { return null; }
	public static GameObject GetRandomMegaRampTile(stCell cell) { return null; }
	public static GameObject GetRandomMegaRampStartTile(stCell cell) { return null; }
	public static GameObject GetRandomHalfPipeTile(stCell cell) { return null; }
	public static GameObject GetRandomHalfPipeEndTile(stCell cell) { return null; }
	public static GameObject GetCityBridgeStart(stCell cell) { return null; }
	public static GameObject GetCityBridgeEnd(stCell cell) { return null; }
	public static GameObject GetUnderpassStart(stCell cell) { return null; }
	public static GameObject GetCityUnderpassEnd(stCell cell) { return null; }
	public static GameObject GetParkUnderpassEnd(stCell cell) { return null; }
	public static GameObject GetUnderpassSection(stCell cell) { return null; }
}

public static class AVTileLoader
{
	public static void Load(string resourceName) { }
}

public static class AVSegmentLoader
{
	public static void Load(string resourceName) { }
}

public static class AGSegmentManager
{
	public static void Update() { }
	public static void AddSegments(int count) { }
	public static void ResetData() { }
}

public static class AGTrashDumperManager
{
	public static void OnUpdate() { }
	public static void Release() { }
}

public static class DrawingSettings
{
	public static void DetectDimensions() { }
}

public static class REUtility
{
	public static bool ShiftHeld() { return Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift); }
}

public static class REMain
{
	public static bool IsInTestingMode { get; set; }
	public static float TestingSpeed { get; set; } = 0.4f;
}
