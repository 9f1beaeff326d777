using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the tile prefabs of the loaded theme: one per kind and sub-theme art (City or Park), from
/// Resources "Tiles/theme/art/kind".
/// </summary>
public class BMXEnvironmentManager : MonoBehaviour
{
	/// <summary>
	/// The kinds that are not named after a cell type.
	/// </summary>
	static readonly string[] OtherKinds = { "Start", "StartFirstTime", "Straight", "StraightEnd", "Glider" };

	public static BMXEnvironmentManager Instance { get; private set; }

	readonly Dictionary<string, GameObject> m_Prefabs = new Dictionary<string, GameObject>();

	void Awake()
	{
		Instance = this;
	}

	public void LoadEnvironment(enCellTheme theme)
	{
		List<string> kinds = new List<string>(OtherKinds);
		foreach (enCellType type in Enum.GetValues<enCellType>())
		{
			if (type != enCellType.StartTile && type != enCellType.Run && type != enCellType.TutorialEnd)
				kinds.Add(type.ToString());
		}
		foreach (string art in new[] { "City", "Park" })
		{
			foreach (string kind in kinds)
			{
				m_Prefabs[art + "/" + kind] = (GameObject)Resources.Load("Tiles/" + theme + "/" + art + "/" + kind);
			}
		}
	}

	public void UnloadEnvironment(enCellTheme theme)
	{
		m_Prefabs.Clear();
	}

	/// <summary>
	/// The prefab of the kind in the art of the current sub-theme (Park's for Park, City's for the
	/// others); null when the environment is not loaded.
	/// </summary>
	public GameObject GetPrefab(string kind)
	{
		string art = GameData.CurrentSubTheme == enCellSubTheme.Park ? "Park" : "City";
		m_Prefabs.TryGetValue(art + "/" + kind, out GameObject prefab);
		return prefab;
	}
}

/// <summary>
/// The tile prefab for a cell: the kind named by the method, in the art of the sub-theme the cell is
/// built in. Each kind has one prefab, so the random ones have one to choose from.
/// </summary>
public static class BMXEnvironmentHelper
{
	static GameObject Get(string kind)
	{
		return BMXEnvironmentManager.Instance.GetPrefab(kind);
	}

	public static GameObject GetStartTile(bool firstTime, stCell cell) { return Get(firstTime ? "StartFirstTime" : "Start"); }
	public static GameObject GetRandomGliderTile(stCell cell) { return Get("Glider"); }

	/// <summary>
	/// A plain straight when a Run cell follows, else the straight that leads into another kind.
	/// </summary>
	public static GameObject GetRandomStraightTile(stCell cell, bool nextIsRun) { return Get(nextIsRun ? "Straight" : "StraightEnd"); }

	public static GameObject GetSmallBridge(stCell cell) { return Get("Small_Bridge"); }
	public static GameObject GetCityBridge(stCell cell, enCellType type) { return Get(type.ToString()); }
	public static GameObject GetRoadBridge(stCell cell, enCellType type) { return Get(type.ToString()); }
	public static GameObject GetBrokenBridge(stCell cell, enCellType type) { return Get(type.ToString()); }
	public static GameObject GetBrokenBridgeCenter(stCell cell, enCellType type) { return Get(type.ToString()); }
	public static GameObject GetBrokenBridgeLeft(stCell cell, enCellType type) { return Get(type.ToString()); }
	public static GameObject GetBrokenBridgeRight(stCell cell, enCellType type) { return Get(type.ToString()); }
	public static GameObject GetTunnelStart(stCell cell) { return Get("Tunnel_Start"); }
	public static GameObject GetTunnelSection(stCell cell) { return Get("Tunnel"); }
	public static GameObject GetParkGate(stCell cell) { return Get("Park_Gate"); }
	public static GameObject GetRandomHillTile(stCell cell) { return Get("Hill_Down"); }
	public static GameObject GetRandomMegaRampTile(stCell cell) { return Get("Mega_Ramp"); }
	public static GameObject GetRandomMegaRampStartTile(stCell cell) { return Get("Mega_Ramp_Start"); }
	public static GameObject GetRandomHalfPipeTile(stCell cell) { return Get("Half_Pipe"); }
	public static GameObject GetRandomHalfPipeEndTile(stCell cell) { return Get("Half_Pipe_End"); }
	public static GameObject GetCityBridgeStart(stCell cell) { return Get("City_Bridge_Start"); }
	public static GameObject GetCityBridgeEnd(stCell cell) { return Get("City_Bridge_End"); }
	public static GameObject GetUnderpassStart(stCell cell) { return Get("Underpass_Start"); }
	public static GameObject GetCityUnderpassEnd(stCell cell) { return Get("City_Underpass_End"); }
	public static GameObject GetParkUnderpassEnd(stCell cell) { return Get("Park_Underpass_End"); }
	public static GameObject GetUnderpassSection(stCell cell) { return Get("Underpass_Tile"); }
}

/// <summary>
/// Places the letters of the daily task.
/// </summary>
public class DailyTaskManager : MonoBehaviour
{
	public static DailyTaskManager Manager { get; private set; }

	public GameObject m_LetterPrefab;

	void Awake()
	{
		Manager = this;
	}

	/// <summary>
	/// Puts a letter at position, among the cell's powerups, so it goes when the cell is released.
	/// </summary>
	public void SpawnLetter(stCell cell, Vector3 position)
	{
		cell.PowerUps.Add(new PowerUpObject(PoolingManager.Create(m_LetterPrefab, position, Quaternion.identity), PowerUpType.DailyTaskLetter));
	}
}
