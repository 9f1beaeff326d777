using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One piece of track. A cell runs CellLength from CellPosition in its direction, and the positions
/// of its tile (coins, obstacles, powerups) are offsets from CellPosition.
/// </summary>
public class stCell
{
	public const float CellLength = 40 - 0.01f; //Minus 0.01f cause GC hates you 0.01 is the precision that the editor uses (2 decimal places)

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

	/// <summary>
	/// The unit vector of the cell's direction.
	/// </summary>
	public Vector3 Forward
	{
		get
		{
			switch (CellDirection)
			{
				case enCellDir.North:
					return new Vector3(0, 0, 1);
				case enCellDir.South:
					return new Vector3(0, 0, -1);
				case enCellDir.East:
					return new Vector3(1, 0, 0);
				case enCellDir.West:
					return new Vector3(-1, 0, 0);
			}
			return Vector3.zero;
		}
	}

	/// <summary>
	/// The turn that faces the cell's direction, as csGranRun turns the cell's model.
	/// </summary>
	public Quaternion Rotation
	{
		get
		{
			switch (CellDirection)
			{
				case enCellDir.East:
					return Quaternion.Euler(0, 90, 0);
				case enCellDir.South:
					return Quaternion.Euler(0, 180, 0);
				case enCellDir.West:
					return Quaternion.Euler(0, 270, 0);
			}
			return Quaternion.identity;
		}
	}

	/// <summary>
	/// The point at part t (0 to 1) of the cell, on the way to the next cell.
	/// </summary>
	public Vector3 PointAt(float t)
	{
		stCell next = GetNextCell();
		return Vector3.Lerp(CellPosition, next != null ? next.CellPosition : CellPosition + Forward * CellLength, t);
	}

	/// <summary>
	/// How far ahead of from, along the cell's direction, the point lies.
	/// </summary>
	public float DistanceAlong(Vector3 from, Vector3 point)
	{
		Vector3 d = point - from;
		Vector3 f = Forward;
		return d.x * f.x + d.y * f.y + d.z * f.z;
	}

	/// <summary>
	/// The neighbour in the cell's direction.
	/// </summary>
	public stCell GetNextCell()
	{
		switch (CellDirection)
		{
			case enCellDir.North:
				return NeighbourN;
			case enCellDir.South:
				return NeighbourS;
			case enCellDir.East:
				return NeighbourE;
			case enCellDir.West:
				return NeighbourW;
		}
		return null;
	}

	/// <summary>
	/// Drives the obstacles that move.
	/// </summary>
	public void OnUpdate()
	{
		foreach (AGObstacle obstacle in m_ObstacleList)
		{
			obstacle.OnUpdate();
		}
	}

	public void StopSounds()
	{
		foreach (AGObstacle obstacle in m_ObstacleList)
		{
			obstacle.StopSounds();
		}
	}

	public void StopMovement()
	{
		foreach (AGObstacle obstacle in m_ObstacleList)
		{
			obstacle.StopMovement();
		}
	}

	public void Mute(bool mute)
	{
		foreach (AGObstacle obstacle in m_ObstacleList)
		{
			obstacle.Mute(mute);
		}
	}

	public void Pause(bool paused)
	{
		foreach (AGObstacle obstacle in m_ObstacleList)
		{
			obstacle.Pause(paused);
		}
	}

	/// <summary>
	/// The transform of the first obstacle whose collider holds the point, else null.
	/// </summary>
	public Transform CheckIfCollideWithAnObstacle(Vector3 pos)
	{
		foreach (AGObstacle obstacle in m_ObstacleList)
		{
			if (obstacle.Holds(pos))
			{
				return obstacle.m_CachedTransform;
			}
		}
		return null;
	}

	/// <summary>
	/// Releases the obstacles, and their coins, that lie between the rider and one cell ahead.
	/// </summary>
	public void RemoveObstaclesIfNear()
	{
		stCell riderCell = GameData.PlayerCurrentCell;
		Vector3 rider = riderCell.PointAt(GameData.PlayerTimer);
		for (int i = m_ObstacleList.Count - 1; i >= 0; i--)
		{
			Transform t = m_ObstacleList[i].m_CachedTransform;
			float ahead = t != null ? riderCell.DistanceAlong(rider, t.position) : 0f;
			if (ahead >= 0f && ahead <= CellLength)
			{
				m_ObstacleList[i].Release(this);
				m_ObstacleList.RemoveAt(i);
			}
		}
	}

	/// <summary>
	/// Returns the model, obstacles, coins and powerups to their pools, clears the flags and
	/// unlinks the cell both ways, so the cells left never lead to it (nor keep it alive).
	/// </summary>
	public void Release()
	{
		PoolingManager.Release(CellModel);
		CellModel = null;
		foreach (AGObstacle obstacle in m_ObstacleList)
		{
			obstacle.Release(this);
		}
		foreach (GameCoin coin in m_Coins)
		{
			coin.Release();
		}
		foreach (PowerUpObject powerup in PowerUps)
		{
			powerup.Release();
		}
		m_ObstacleList.Clear();
		m_Coins.Clear();
		PowerUps.Clear();

		Visited = false;
		CheckedForMission = false;
		HasInitialized = false;
		HasInitializedObstacles = false;
		HasInitializedPowerups = false;

		foreach (stCell other in new[] { NeighbourN, NeighbourS, NeighbourE, NeighbourW, Previous })
		{
			if (other == null)
				continue;
			if (other.NeighbourN == this)
				other.NeighbourN = null;
			if (other.NeighbourS == this)
				other.NeighbourS = null;
			if (other.NeighbourE == this)
				other.NeighbourE = null;
			if (other.NeighbourW == this)
				other.NeighbourW = null;
			if (other.Previous == this)
				other.Previous = null;
		}
		NeighbourN = NeighbourS = NeighbourE = NeighbourW = Previous = null;
	}
}

/// <summary>
/// An obstacle on a cell: its pooled object placed at the definition's position, turned with the
/// cell. An obstacle with a Speed drives towards the rider until StopMovement.
/// </summary>
public class AGObstacle
{
	// The placeholder art has no collider, so an object without a BoxCollider is given one of this
	// fixed size, for csGranRun.CheckIfCollides to find.
	static readonly Vector3 ColliderSize = new Vector3(2, 2, 2);

	public Transform m_CachedTransform;

	readonly AVManagedGameObject m_Object;
	readonly AudioSource[] m_Audio = new AudioSource[0];
	Vector3 m_Velocity;

	/// <summary>
	/// With no object (no prefab for the type) the obstacle holds nothing.
	/// </summary>
	public AGObstacle(AVManagedGameObject obj, AGObstacleDefinition definition, stCell cell)
	{
		m_Object = obj;
		if (obj == null)
		{
			return;
		}
		m_CachedTransform = obj.transform;
		m_CachedTransform.position = cell.CellPosition + definition.Position;
		m_CachedTransform.rotation = cell.Rotation;
		m_Velocity = cell.Forward * -definition.Speed;
		if (obj.GetComponent<BoxCollider>() == null)
		{
			obj.gameObject.AddComponent<BoxCollider>().size = ColliderSize;
		}
		// The sounds start as the object comes out of the pool, as Play On Awake would start them.
		m_Audio = obj.GetComponentsInChildren<AudioSource>();
		foreach (AudioSource audio in m_Audio)
		{
			audio.Play();
		}
	}

	public void OnUpdate()
	{
		if (m_CachedTransform != null && m_Velocity != Vector3.zero)
		{
			m_CachedTransform.position += m_Velocity * Time.deltaTime;
		}
	}

	public void StopMovement()
	{
		m_Velocity = Vector3.zero;
	}

	public void StopSounds()
	{
		foreach (AudioSource audio in m_Audio)
		{
			audio.Stop();
		}
	}

	public void Mute(bool mute)
	{
		foreach (AudioSource audio in m_Audio)
		{
			audio.mute = mute;
		}
	}

	public void Pause(bool paused)
	{
		foreach (AudioSource audio in m_Audio)
		{
			if (paused)
				audio.Pause();
			else
				audio.UnPause();
		}
	}

	/// <summary>
	/// Whether an active box collider of the obstacle holds the point.
	/// </summary>
	public bool Holds(Vector3 point)
	{
		if (m_Object == null)
		{
			return false;
		}
		foreach (BoxCollider box in m_Object.GetComponentsInChildren<BoxCollider>())
		{
			if (box.gameObject.activeInHierarchy && box.bounds.Contains(point))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Returns the obstacle's coins on the cell and then its object to their pools.
	/// </summary>
	public void Release(stCell cell)
	{
		if (m_Object == null)
		{
			return;
		}
		foreach (GameCoin coin in cell.m_Coins)
		{
			if (coin.transform.parent == m_CachedTransform)
			{
				coin.Release();
			}
		}
		StopSounds();
		PoolingManager.Release(m_Object);
	}
}

/// <summary>
/// A powerup, or a daily task letter, placed on a cell. Its type is known by its object; only the
/// object is kept, for Release.
/// </summary>
public class PowerUpObject
{
	readonly AVManagedGameObject m_Object;

	public PowerUpObject(AVManagedGameObject obj, PowerUpType type)
	{
		m_Object = obj;
	}

	public void Release()
	{
		PoolingManager.Release(m_Object);
	}
}
