using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Marks an instance made by PoolingManager, and the prefab whose pool it goes back to.
/// </summary>
public class AVManagedGameObject : MonoBehaviour
{
	public GameObject m_Prefab;
	public bool m_InPool;
}

/// <summary>
/// Reuses the released instances of each prefab: Release deactivates an instance, Create
/// reactivates one before it instantiates a new one.
/// </summary>
public static class PoolingManager
{
	static readonly Dictionary<GameObject, Stack<AVManagedGameObject>> s_Pools = new Dictionary<GameObject, Stack<AVManagedGameObject>>(ReferenceEqualityComparer.Instance);

	/// <summary>
	/// An active instance of the prefab; null when there is no prefab.
	/// </summary>
	public static AVManagedGameObject Create(GameObject prefab)
	{
		if (prefab == null)
		{
			return null;
		}
		Stack<AVManagedGameObject> pool = Pool(prefab);
		while (pool.Count > 0)
		{
			AVManagedGameObject reused = pool.Pop();
			// Instances destroyed with their scene are dropped.
			if (reused)
			{
				reused.m_InPool = false;
				reused.gameObject.SetActive(true);
				return reused;
			}
		}
		GameObject instance = (GameObject)Object.Instantiate(prefab);
		AVManagedGameObject managed = instance.GetComponent<AVManagedGameObject>() ?? instance.AddComponent<AVManagedGameObject>();
		managed.m_Prefab = prefab;
		managed.m_InPool = false;
		return managed;
	}

	public static AVManagedGameObject Create(GameObject prefab, Vector3 position, Quaternion rotation)
	{
		AVManagedGameObject managed = Create(prefab);
		if (managed != null)
		{
			managed.transform.position = position;
			managed.transform.rotation = rotation;
		}
		return managed;
	}

	/// <summary>
	/// Deactivates the instance and keeps it for its prefab. Null or an instance already released
	/// is left alone.
	/// </summary>
	public static void Release(AVManagedGameObject managed)
	{
		if (managed == null || managed.m_InPool)
		{
			return;
		}
		managed.m_InPool = true;
		managed.gameObject.SetActive(false);
		Pool(managed.m_Prefab).Push(managed);
	}

	static Stack<AVManagedGameObject> Pool(GameObject prefab)
	{
		if (!s_Pools.TryGetValue(prefab, out Stack<AVManagedGameObject> pool))
		{
			// The pools of prefabs destroyed with an earlier scene are dropped.
			foreach (GameObject gone in new List<GameObject>(s_Pools.Keys))
			{
				if (!gone)
					s_Pools.Remove(gone);
			}
			pool = new Stack<AVManagedGameObject>();
			s_Pools[prefab] = pool;
		}
		return pool;
	}
}
