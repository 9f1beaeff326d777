using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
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
// Default is the City: StartNewGame sets Default where ResetData sets City for the same rider.
public enum enCellSubTheme { City, Default = City, Park, Tutorial }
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

/// <summary>
/// What a cell holds. Positions are offsets from the cell's position (see stCell).
/// </summary>
public class AVTile
{
	/// <summary>
	/// A Run tile with nothing on it.
	/// </summary>
	public static AVTile StraightEmpty { get; } = new AVTile { Type = enCellType.Run };

	public enCellType Type;
	public AGObstacleDefinition[] Obstacles = new AGObstacleDefinition[0];
	public Vector3[] CoinLocations = new Vector3[0];
	public AVCoinCurve[] CoinCurves = new AVCoinCurve[0];
	public AVPowerupDefinition[] Powerups = new AVPowerupDefinition[0];
}

/// <summary>
/// A jump arc of MinCoins to MaxCoins coins (see CoinCurveGenerator).
/// </summary>
public class AVCoinCurve
{
	public Vector3 Position;
	public int MinCoins;
	public int MaxCoins;
	public AVCoinCurveJumpType JumpType;
	public bool FromCenter;
}

/// <summary>
/// An obstacle of a tile. Speed, in units a second towards the rider, is 0 for obstacles that stand
/// still; its coins sit at offsets from the obstacle.
/// </summary>
public class AGObstacleDefinition
{
	public AGObstacleType Type;
	public Vector3 Position;
	public Vector3[] CoinLocations = new Vector3[0];
	public float Speed;
}

/// <summary>
/// A powerup slot of a tile: Chance is a percentage, unless UseGlobalChance leaves it to csGranRun.
/// </summary>
public class AVPowerupDefinition
{
	public PowerUpType Type;
	public bool UseGlobalChance;
	public float Chance;
	public Vector3 Position;
}

/// <summary>
/// A run of tiles that belongs to one sub-theme.
/// </summary>
public class AVSegment
{
	public enCellSubTheme SubTheme;
	public AVTile[] Tiles;
}

/// <summary>
/// Reads the tile definitions from an XML resource: Tile elements with a Name (the Type when left
/// out) and a Type, holding Coin, CoinCurve, Obstacle (with its own Coin elements) and Powerup
/// elements. Vectors are written "x,y,z".
/// </summary>
public static class AVTileLoader
{
	/// <summary>
	/// The tiles read last, by name.
	/// </summary>
	public static readonly Dictionary<string, AVTile> Tiles = new Dictionary<string, AVTile>();

	public static void Load(string resourceName)
	{
		Tiles.Clear();
		foreach (XElement tile in XDocument.Parse(((TextAsset)Resources.Load(resourceName)).text).Root.Elements("Tile"))
		{
			string type = (string)tile.Attribute("Type");
			Tiles[(string)tile.Attribute("Name") ?? type] = new AVTile
			{
				Type = Enum.Parse<enCellType>(type),
				CoinLocations = Coins(tile),
				CoinCurves = tile.Elements("CoinCurve").Select(c => new AVCoinCurve
				{
					Position = Vector(c),
					MinCoins = (int)c.Attribute("Min"),
					MaxCoins = (int)c.Attribute("Max"),
					FromCenter = (bool?)c.Attribute("FromCenter") ?? false
				}).ToArray(),
				Obstacles = tile.Elements("Obstacle").Select(o => new AGObstacleDefinition
				{
					Type = Enum.Parse<AGObstacleType>((string)o.Attribute("Type")),
					Position = Vector(o),
					CoinLocations = Coins(o),
					Speed = (float?)o.Attribute("Speed") ?? 0f
				}).ToArray(),
				Powerups = tile.Elements("Powerup").Select(p => new AVPowerupDefinition
				{
					Type = Enum.Parse<PowerUpType>((string)p.Attribute("Type")),
					UseGlobalChance = p.Attribute("Chance") == null,
					Chance = (float?)p.Attribute("Chance") ?? 0f,
					Position = Vector(p)
				}).ToArray()
			};
		}
	}

	static Vector3[] Coins(XElement parent)
	{
		return parent.Elements("Coin").Select(Vector).ToArray();
	}

	static Vector3 Vector(XElement element)
	{
		float[] v = ((string)element.Attribute("At")).Split(',').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
		return new Vector3(v[0], v[1], v[2]);
	}
}

/// <summary>
/// Reads the segments from an XML resource: Segment elements with a SubTheme and their Tiles, the
/// names of tiles read by AVTileLoader, separated by spaces. The tiles are loaded first.
/// </summary>
public static class AVSegmentLoader
{
	public static readonly List<AVSegment> Segments = new List<AVSegment>();

	public static void Load(string resourceName)
	{
		Segments.Clear();
		foreach (XElement segment in XDocument.Parse(((TextAsset)Resources.Load(resourceName)).text).Root.Elements("Segment"))
		{
			Segments.Add(new AVSegment
			{
				SubTheme = Enum.Parse<enCellSubTheme>((string)segment.Attribute("SubTheme")),
				Tiles = ((string)segment.Attribute("Tiles")).Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(n => AVTileLoader.Tiles[n]).ToArray()
			});
		}
	}
}

/// <summary>
/// Chooses the segments that feed GameData.TileSpawnList.
/// </summary>
public static class AGSegmentManager
{
	static AVSegment s_LastSegment;

	public static void Update()
	{
		// The segments are chosen when AddSegments is called; nothing needs doing each frame.
	}

	/// <summary>
	/// Appends the tiles of count random segments of the current sub-theme. A segment is not chosen
	/// twice in a row while its sub-theme has another one.
	/// </summary>
	public static void AddSegments(int count)
	{
		List<AVSegment> choices = AVSegmentLoader.Segments.FindAll(s => s.SubTheme == GameData.CurrentSubTheme);
		for (int i = 0; i < count && choices.Count > 0; i++)
		{
			List<AVSegment> fresh = choices.FindAll(s => s != s_LastSegment);
			List<AVSegment> from = fresh.Count > 0 ? fresh : choices;
			s_LastSegment = from[UnityEngine.Random.Range(0, from.Count)];
			GameData.TileSpawnList.AddRange(s_LastSegment.Tiles);
		}
	}

	/// <summary>
	/// Forgets the last segment chosen, so a new run may start with any.
	/// </summary>
	public static void ResetData()
	{
		s_LastSegment = null;
	}
}

public static class AGTrashDumperManager
{
	// No tile of this game places a trash dumper, so there is none to update or release.
	public static void OnUpdate()
	{
	}

	public static void Release()
	{
	}
}
