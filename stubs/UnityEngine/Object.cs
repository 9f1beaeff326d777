// Stand-in for the Unity engine's object model (Object, Component, Behaviour, MonoBehaviour,
// GameObject): enough of Unity's lifecycle for the game scripts to run without the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool m_Destroyed;

		public string name { get; set; }

		public static implicit operator bool(Object exists)
		{
			return !ReferenceEquals(exists, null) && !exists.m_Destroyed;
		}

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.m_Destroyed;
			bool bNull = ReferenceEquals(b, null) || b.m_Destroyed;
			if (aNull || bNull)
				return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return other is Object o ? this == o : base.Equals(other);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public static Object Instantiate(Object original)
		{
			if (original is GameObject go)
				return go.Clone(null);
			if (original is Component c)
				return c.gameObject.Clone(null).GetComponent(c.GetType());
			Object copy = original.Copy();
			copy.m_Destroyed = false;
			return copy;
		}

		internal Object Copy()
		{
			return (Object)MemberwiseClone();
		}

		/// <summary>
		/// Destruction takes effect at once here. Unity defers it to the end of the current frame,
		/// so code running later in the same frame still sees the object in Unity but sees null
		/// here.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj is GameObject go)
			{
				go.transform.SetParent(null, true);
				go.SetActive(false);
				go.MarkDestroyed();
			}
			else if (obj is Component c && c.gameObject != null)
			{
				if (c is Behaviour b && b.IsLive())
					b.CallMessage("OnDisable");
				c.gameObject.RemoveComponent(c);
				c.m_Destroyed = true;
			}
			else if (!ReferenceEquals(obj, null))
			{
				obj.m_Destroyed = true;
			}
		}

		public static void DontDestroyOnLoad(Object target)
		{
			// There is one scene here, so every object already outlives a level load.
		}
	}

	public class Component : Object
	{
		internal GameObject m_GameObject;

		public GameObject gameObject { get { return m_GameObject; } }
		public Transform transform { get { return m_GameObject.transform; } }

		public new string name
		{
			get { return m_GameObject.name; }
			set { m_GameObject.name = value; }
		}

		public T GetComponent<T>() where T : class
		{
			return m_GameObject.GetComponent<T>();
		}

		public T[] GetComponentsInChildren<T>() where T : class
		{
			return m_GameObject.GetComponentsInChildren<T>();
		}
	}

	public class Behaviour : Component
	{
		bool m_Enabled = true;
		internal bool m_Awoken;
		internal bool m_Started;

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value)
					return;
				m_Enabled = value;
				if (gameObject != null && gameObject.activeInHierarchy && m_Awoken)
					CallMessage(value ? "OnEnable" : "OnDisable");
			}
		}

		internal bool IsLive()
		{
			return !m_Destroyed && m_Enabled && gameObject != null && gameObject.activeInHierarchy;
		}

		internal void CallMessage(string method, object arg = null)
		{
			MethodInfo m = EngineLoop.FindMethod(GetType(), method);
			if (m != null)
				m.Invoke(this, m.GetParameters().Length == 0 ? null : new object[] { arg });
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal readonly List<EngineLoop.Routine> m_Routines = new List<EngineLoop.Routine>();
		internal readonly List<EngineLoop.Timer> m_Timers = new List<EngineLoop.Timer>();

		public void StartCoroutine(IEnumerator routine)
		{
			EngineLoop.Routine r = new EngineLoop.Routine { Owner = this, Body = routine };
			m_Routines.Add(r);
			// As in Unity, the routine runs at once up to its first yield.
			EngineLoop.Step(r);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			m_Timers.Add(new EngineLoop.Timer { Method = methodName, Due = Time.time + time, Repeat = repeatRate });
		}

		public void CancelInvoke(string methodName)
		{
			m_Timers.RemoveAll(t => t.Method == methodName);
		}
	}

	public sealed class GameObject : Object
	{
		internal static readonly List<GameObject> s_Live = new List<GameObject>();

		readonly List<Component> m_Components = new List<Component>();
		readonly Transform m_Transform;
		bool m_ActiveSelf = true;
		internal bool m_IsAsset;

		public int layer { get; set; }

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			m_Transform = new Transform();
			m_Transform.m_GameObject = this;
			m_Components.Add(m_Transform);
			s_Live.Add(this);
		}

		public Transform transform { get { return m_Transform; } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public bool activeSelf { get { return m_ActiveSelf; } }

		public bool activeInHierarchy
		{
			get
			{
				if (m_Destroyed || m_IsAsset || !m_ActiveSelf)
					return false;
				Transform p = m_Transform.parent;
				return p == null || p.gameObject.activeInHierarchy;
			}
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.m_GameObject = this;
			m_Components.Add(c);
			if (c is Behaviour b)
			{
				EngineLoop.Register(b);
				if (activeInHierarchy)
					EngineLoop.Wake(b);
			}
			return c;
		}

		internal void RemoveComponent(Component c)
		{
			m_Components.Remove(c);
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component c in m_Components)
				if (c is T t && !c.m_Destroyed)
					return t;
			return null;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_Components)
				if (type.IsInstanceOfType(c))
					return c;
			return null;
		}

		public T[] GetComponents<T>() where T : class
		{
			List<T> list = new List<T>();
			foreach (Component c in m_Components)
				if (c is T t)
					list.Add(t);
			return list.ToArray();
		}

		/// <summary>
		/// Children are searched whether active or not. Unity's GetComponentsInChildren without
		/// includeInactive skips components on inactive objects.
		/// </summary>
		public T[] GetComponentsInChildren<T>() where T : class
		{
			List<T> list = new List<T>(GetComponents<T>());
			foreach (Transform child in m_Transform)
				list.AddRange(child.gameObject.GetComponentsInChildren<T>());
			return list.ToArray();
		}

		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value)
				return;
			bool wasActive = activeInHierarchy;
			m_ActiveSelf = value;
			if (activeInHierarchy != wasActive)
				EngineLoop.ActivationChanged(this, !wasActive);
		}

		/// <summary>
		/// Finds an active object by name, or by a path of names from a root ("Menu/Button").
		/// </summary>
		public static GameObject Find(string name)
		{
			string[] parts = name.Split('/');
			foreach (GameObject go in s_Live.ToArray())
			{
				if (go.name != parts[0] || !go.activeInHierarchy)
					continue;
				if (parts.Length == 1)
					return go;
				if (go.transform.parent != null)
					continue;
				Transform t = go.transform.Find(string.Join("/", parts, 1, parts.Length - 1));
				if (t != null && t.gameObject.activeInHierarchy)
					return t.gameObject;
			}
			return null;
		}

		/// <summary>
		/// Calls the method of that name, public or not, on every component that has one.
		/// </summary>
		public void SendMessage(string methodName, object value = null)
		{
			bool received = false;
			foreach (Component c in m_Components.ToArray())
			{
				MethodInfo m = EngineLoop.FindMethod(c.GetType(), methodName);
				if (m == null)
					continue;
				received = true;
				m.Invoke(c, m.GetParameters().Length == 0 ? null : new object[] { value });
			}
			if (!received)
				Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
		}

		internal IEnumerable<Component> Components { get { return m_Components; } }

		internal GameObject Clone(Transform parent)
		{
			// The copy keeps the original's name. Unity names an instantiated clone with a
			// "(Clone)" suffix.
			GameObject copy = new GameObject(name);
			copy.m_ActiveSelf = false;
			copy.layer = layer;
			if (parent != null)
				copy.transform.SetParent(parent, false);
			copy.transform.localPosition = m_Transform.localPosition;
			copy.transform.localRotation = m_Transform.localRotation;
			copy.transform.localScale = m_Transform.localScale;
			foreach (Component c in m_Components)
			{
				if (c is Transform)
					continue;
				// A memberwise copy, so fields that point at objects inside the original hierarchy
				// still point at the originals. Unity remaps such references to the matching
				// clones.
				Component cc = (Component)c.Copy();
				cc.m_GameObject = copy;
				copy.m_Components.Add(cc);
				if (cc is MonoBehaviour mb)
				{
					mb.m_Routines.Clear();
					mb.m_Timers.Clear();
				}
				if (cc is Behaviour b)
				{
					b.m_Awoken = false;
					b.m_Started = false;
					EngineLoop.Register(b);
				}
			}
			foreach (Transform child in m_Transform)
				child.gameObject.Clone(copy.transform);
			if (parent == null)
				copy.SetActive(m_ActiveSelf);
			else
				copy.m_ActiveSelf = m_ActiveSelf;
			return copy;
		}

		internal void MarkDestroyed()
		{
			m_Destroyed = true;
			s_Live.Remove(this);
			foreach (Component c in m_Components)
				c.m_Destroyed = true;
			foreach (Transform child in m_Transform)
				child.gameObject.MarkDestroyed();
		}
	}
}
