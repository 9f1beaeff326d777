using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A coin placed on the track: one use of a coin object from GameCoinManager's pool. Released, by
/// the rider collecting it or by its cell, the object goes back to the pool once.
/// </summary>
public class GameCoin
{
	readonly GameCoinManager m_Manager;
	readonly GameObject m_Object;
	bool m_Released;

	public GameCoin(GameCoinManager manager, GameObject coin)
	{
		m_Manager = manager;
		m_Object = coin;
	}

	public Transform transform
	{
		get { return m_Object.transform; }
	}

	public void Release()
	{
		if (!m_Released)
		{
			m_Released = true;
			m_Manager.ReturnCoin(this);
		}
	}
}

/// <summary>
/// Keeps the pool of coin objects, places coins on the track and collects the ones the rider
/// reaches.
/// </summary>
public class GameCoinManager : MonoBehaviour
{
	/// <summary>
	/// A coin is reached when the rider is this close to it along the track (height and side do
	/// not count: the rider has no lanes or jumps).
	/// </summary>
	public const float PickupRange = 2f;

	public GameObject m_CoinPrefab;

	readonly Stack<GameObject> m_Pool = new Stack<GameObject>();
	readonly List<GameCoin> m_Placed = new List<GameCoin>();

	/// <summary>
	/// Adds count coin objects to the pool.
	/// </summary>
	public void CreateCoins(int count)
	{
		for (int i = 0; i < count; i++)
		{
			m_Pool.Push(NewCoin());
		}
	}

	/// <summary>
	/// Collects the coins the rider reaches: each adds to CoinsToSpend and to the CollectCoins
	/// missions, and goes back to the pool.
	/// </summary>
	public void OnUpdate()
	{
		stCell cell = GameData.PlayerCurrentCell;
		Vector3 rider = cell.PointAt(GameData.PlayerTimer);
		for (int i = m_Placed.Count - 1; i >= 0; i--)
		{
			GameCoin coin = m_Placed[i];
			if (coin.transform.gameObject.activeInHierarchy && Mathf.Abs(cell.DistanceAlong(rider, coin.transform.position)) <= PickupRange)
			{
				GameData.CoinsToSpend++;
				Mission.AddProgressToMissions(MissionType.CollectCoins, 1);
				coin.Release();
			}
		}
	}

	public GameCoin SpawnCoin(Vector3 position)
	{
		return SpawnCoin(position, null);
	}

	/// <summary>
	/// Takes a coin from the pool (a new one when it is empty) and puts it at position, which is
	/// relative to parent where one is given.
	/// </summary>
	public GameCoin SpawnCoin(Vector3 position, GameObject parent)
	{
		GameObject coin = m_Pool.Count > 0 ? m_Pool.Pop() : NewCoin();
		coin.transform.SetParent(parent != null ? parent.transform : null, false);
		coin.transform.localPosition = position;
		coin.SetActive(true);
		GameCoin placed = new GameCoin(this, coin);
		m_Placed.Add(placed);
		return placed;
	}

	/// <summary>
	/// Called by GameCoin.Release.
	/// </summary>
	public void ReturnCoin(GameCoin coin)
	{
		m_Placed.Remove(coin);
		coin.transform.gameObject.SetActive(false);
		coin.transform.SetParent(transform, false);
		m_Pool.Push(coin.transform.gameObject);
	}

	GameObject NewCoin()
	{
		GameObject coin = (GameObject)Instantiate(m_CoinPrefab);
		coin.name = "Coin";
		coin.SetActive(false);
		coin.transform.SetParent(transform, false);
		return coin;
	}
}

/// <summary>
/// Lays coins along the arc of a jump.
/// </summary>
public static class CoinCurveGenerator
{
	/// <summary>
	/// The height of the arc: the data has one jump type, Normal.
	/// </summary>
	const float JumpHeight = 3f;

	/// <summary>
	/// The coins are as far apart as the rider goes, at speed times boostMult, in this many seconds.
	/// </summary>
	const float CoinInterval = 0.1f;

	/// <summary>
	/// Adds MinCoins to MaxCoins coins to the cell along a jump arc that starts at position, or is
	/// centred on it when fromCenter is set.
	/// </summary>
	public static void GenerateCurve(Vector3 position, float speed, stCell cell, GameCoinManager coinManager, int minCoins, int maxCoins, AVCoinCurveJumpType jumpType, bool fromCenter, float boostMult)
	{
		int count = UnityEngine.Random.Range(minCoins, maxCoins + 1);
		float spacing = speed * boostMult * CoinInterval;
		Vector3 start = fromCenter ? position - cell.Forward * (spacing * (count - 1) * 0.5f) : position;
		for (int i = 0; i < count; i++)
		{
			float t = count > 1 ? (float)i / (count - 1) : 0.5f;
			Vector3 point = start + cell.Forward * (spacing * i) + Vector3.up * (4f * JumpHeight * t * (1f - t));
			cell.m_Coins.Add(coinManager.SpawnCoin(point));
		}
	}
}
