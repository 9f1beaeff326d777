// Stand-in for the Unity engine's player loop and scene loading. The host (the start or a test)
// builds the scene with Scene.Build and drives time with EngineLoop.Frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineLoop
	{
		public const float FrameTime = 1f / 60f;

		internal class Routine
		{
			public MonoBehaviour Owner;
			public IEnumerator Body;
			public float WaitUntil;
			public bool EndOfFrame;
			public bool Done;
		}

		internal class Timer
		{
			public string Method;
			public float Due;
			public float Repeat;
		}

		static readonly List<Behaviour> s_Behaviours = new List<Behaviour>();
		static readonly Dictionary<(Type, string), MethodInfo> s_Methods = new Dictionary<(Type, string), MethodInfo>();
		static bool s_InFrame;

		/// <summary>
		/// Runs one frame of 1/60 s: Start for new behaviours, Update, due Invoke timers, waiting
		/// coroutines, then the coroutines waiting for the end of the frame. Objects that are
		/// destroyed or inactive get no Start or Update.
		/// </summary>
		public static void Frame()
		{
			s_InFrame = true;
			Time.Advance(FrameTime);
			foreach (Behaviour b in s_Behaviours.ToArray())
			{
				if (!b.m_Started && b.IsLive())
				{
					b.m_Started = true;
					b.CallMessage("Start");
				}
			}
			foreach (Behaviour b in s_Behaviours.ToArray())
			{
				if (b.m_Started && b.IsLive())
					b.CallMessage("Update");
			}
			foreach (Behaviour b in s_Behaviours.ToArray())
			{
				if (b is MonoBehaviour mb && !b.m_Destroyed)
					RunTimers(mb);
			}
			ResumeRoutines(false);
			s_InFrame = false;
			ResumeRoutines(true);
			Input.EndFrame();
		}

		/// <summary>
		/// Sends a message (OnApplicationPause, OnApplicationFocus...) to every active behaviour.
		/// </summary>
		public static void SendToAll(string methodName, object value)
		{
			foreach (Behaviour b in s_Behaviours.ToArray())
				if (b.IsLive())
					b.CallMessage(methodName, value);
		}

		/// <summary>
		/// Destroys every object of the scene and sets time back to zero, so the next scene
		/// starts clean.
		/// </summary>
		public static void Reset()
		{
			foreach (GameObject go in GameObject.s_Live.ToArray())
				if (go.transform.parent == null)
					Object.Destroy(go);
			GameObject.s_Live.Clear();
			s_Behaviours.Clear();
			Time.Reset();
		}

		static void RunTimers(MonoBehaviour mb)
		{
			foreach (Timer t in mb.m_Timers.ToArray())
			{
				if (t.Due > Time.time + 0.0001f || !mb.m_Timers.Contains(t))
					continue;
				if (t.Repeat > 0)
					t.Due += t.Repeat;
				else
					mb.m_Timers.Remove(t);
				mb.CallMessage(t.Method);
			}
		}

		static void ResumeRoutines(bool endOfFrame)
		{
			foreach (Behaviour b in s_Behaviours.ToArray())
			{
				if (!(b is MonoBehaviour mb) || !b.gameObject.activeInHierarchy || b.m_Destroyed)
					continue;
				foreach (Routine r in mb.m_Routines.ToArray())
				{
					if (r.EndOfFrame != endOfFrame || r.WaitUntil > Time.time + 0.0001f)
						continue;
					Step(r);
				}
			}
		}

		internal static void Step(Routine r)
		{
			bool more = r.Body.MoveNext();
			if (!more)
			{
				r.Done = true;
				r.Owner.m_Routines.Remove(r);
				return;
			}
			object y = r.Body.Current;
			r.EndOfFrame = y is WaitForEndOfFrame;
			r.WaitUntil = y is WaitForSeconds w ? Time.time + w.m_Seconds : 0f;
			if (r.EndOfFrame && !s_InFrame)
				r.EndOfFrame = false;
		}

		internal static void Register(Behaviour b)
		{
			s_Behaviours.Add(b);
		}

		internal static void Wake(Behaviour b)
		{
			if (!b.m_Awoken)
			{
				b.m_Awoken = true;
				b.CallMessage("Awake");
			}
			if (b.enabled && b.gameObject.activeInHierarchy && !b.m_Destroyed)
				b.CallMessage("OnEnable");
		}

		/// <summary>
		/// Called when an object's activeInHierarchy flips: wakes or disables its behaviours and
		/// those of its children. Disabling stops their coroutines; as in Unity, Invoke timers
		/// go on.
		/// </summary>
		internal static void ActivationChanged(GameObject go, bool nowActive)
		{
			foreach (Component c in new List<Component>(go.Components))
			{
				if (!(c is Behaviour b))
					continue;
				if (nowActive)
				{
					Wake(b);
				}
				else
				{
					if (b.enabled && b.m_Awoken)
						b.CallMessage("OnDisable");
					if (b is MonoBehaviour mb)
						mb.m_Routines.Clear();
				}
			}
			foreach (Transform child in go.transform)
			{
				if (child.gameObject.activeSelf)
					ActivationChanged(child.gameObject, nowActive);
			}
		}

		/// <summary>
		/// Finds an instance method by name on the type or its bases, public or not.
		/// </summary>
		public static MethodInfo FindMethod(Type type, string name)
		{
			if (s_Methods.TryGetValue((type, name), out MethodInfo cached))
				return cached;
			MethodInfo found = null;
			for (Type t = type; t != null && found == null; t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsAbstract)
					{
						found = m;
						break;
					}
				}
			}
			s_Methods[(type, name)] = found;
			return found;
		}
	}

	/// <summary>
	/// Stand-in for a loaded scene: builds an object with its component and fills the unassigned
	/// public fields the way the scene file would have.
	/// </summary>
	public static class Scene
	{
		/// <summary>
		/// Creates a root object with a T on it, fills T's empty public GameObject and Component
		/// fields with new child objects named after the field (and nested [Serializable] class
		/// fields with new instances, recursively), then activates it so Awake and OnEnable see
		/// the filled fields. Start runs on the next frame.
		/// </summary>
		public static T Build<T>(string name = null, Transform parent = null) where T : Component
		{
			GameObject go = new GameObject(name ?? typeof(T).Name);
			go.SetActive(false);
			if (parent != null)
				go.transform.SetParent(parent, false);
			T component = go.AddComponent<T>();
			Fill(component, go.transform, new HashSet<Type> { typeof(T) });
			go.SetActive(true);
			return component;
		}

		static void Fill(object target, Transform holder, HashSet<Type> building)
		{
			foreach (FieldInfo f in target.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				if (f.FieldType.IsValueType || f.FieldType == typeof(string) || f.GetValue(target) is object existing && (!(existing is Object o) || o))
					continue;
				Type t = f.FieldType;
				if (t == typeof(GameObject))
				{
					f.SetValue(target, Child(f.Name, holder));
				}
				else if (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && !building.Contains(t))
				{
					GameObject child = Child(f.Name, holder);
					Component c = t == typeof(Transform) ? child.transform : child.GetComponent(t) ?? child.AddComponent(t);
					f.SetValue(target, c);
					building.Add(t);
					Fill(c, child.transform, building);
					building.Remove(t);
				}
				else if (t.IsClass && t.IsSerializable && !typeof(Object).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null)
				{
					object value = Activator.CreateInstance(t);
					f.SetValue(target, value);
					Fill(value, holder, building);
				}
			}
		}

		static GameObject Child(string name, Transform holder)
		{
			GameObject go = new GameObject(name);
			go.transform.SetParent(holder, false);
			return go;
		}
	}
}
