// Stand-in for the Unity engine's services: time, input, logging, screen, application, camera,
// physics queries, resources, player prefs, audio, animation, yield instructions and the Android
// Java bridge. The device itself is not here: Java calls are logged.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; private set; }
		public static float time { get; private set; }
		public static int frameCount { get; private set; }
		static readonly Stopwatch s_Clock = Stopwatch.StartNew();

		/// <summary>
		/// Real time, as in Unity: what the frames really take, not the fixed game step.
		/// </summary>
		public static float realtimeSinceStartup
		{
			get { return (float)s_Clock.Elapsed.TotalSeconds; }
		}

		internal static void Advance(float dt)
		{
			deltaTime = dt;
			time += dt;
			frameCount++;
		}

		internal static void Reset()
		{
			deltaTime = 0;
			time = 0;
			s_Clock.Restart();
			frameCount = 0;
		}
	}

	public enum KeyCode
	{
		P, Comma, Period, Escape, LeftShift, RightShift
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> s_Held = new HashSet<KeyCode>();

		/// <summary>
		/// Host side: holds the keys down for the next frame only.
		/// </summary>
		public static void HoldForOneFrame(params KeyCode[] keys)
		{
			foreach (KeyCode k in keys)
				s_Held.Add(k);
		}

		public static bool GetKey(KeyCode key)
		{
			return s_Held.Contains(key);
		}

		/// <summary>
		/// Keys are held one frame at a time, so a held key was always pressed this frame.
		/// </summary>
		public static bool GetKeyDown(KeyCode key)
		{
			return s_Held.Contains(key);
		}

		internal static void EndFrame()
		{
			s_Held.Clear();
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("Error: " + message);
		}
	}

	public static class Screen
	{
		public static int width { get; set; } = 1280;
		public static int height { get; set; } = 720;
	}

	public static class Application
	{
		public static int targetFrameRate { get; set; }

		/// <summary>
		/// No other scene exists here, so loading a level only logs its name.
		/// </summary>
		public static void LoadLevel(string name)
		{
			Debug.Log("LoadLevel: " + name);
		}

		/// <summary>
		/// The folder PlayerPrefs is saved in: the GAME_DATA_PATH environment variable, else a
		/// folder under the user's local application data.
		/// </summary>
		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
				if (string.IsNullOrEmpty(path))
					path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "endless-runner");
				return path;
			}
		}
	}

	public sealed class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.s_Live)
				{
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.IsLive())
						return c;
				}
				return null;
			}
		}
	}

	public struct Bounds
	{
		public Vector3 center;
		public Vector3 extents;

		public Bounds(Vector3 center, Vector3 size)
		{
			this.center = center;
			extents = new Vector3(Math.Abs(size.x), Math.Abs(size.y), Math.Abs(size.z)) * 0.5f;
		}

		public bool Contains(Vector3 point)
		{
			return SqrDistance(point) == 0f;
		}

		public float SqrDistance(Vector3 point)
		{
			float dx = Math.Max(Math.Abs(point.x - center.x) - extents.x, 0);
			float dy = Math.Max(Math.Abs(point.y - center.y) - extents.y, 0);
			float dz = Math.Max(Math.Abs(point.z - center.z) - extents.z, 0);
			return dx * dx + dy * dy + dz * dz;
		}
	}

	public class BoxCollider : Component
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		/// <summary>
		/// The box in world space, taken axis-aligned at the object's position.
		/// </summary>
		public Bounds bounds
		{
			get { return new Bounds(transform.position + center, Vector3.Scale(size, transform.lossyScale)); }
		}
	}

	public static class Physics
	{
		public static bool CheckSphere(Vector3 position, float radius)
		{
			foreach (GameObject go in GameObject.s_Live.ToArray())
			{
				if (!go.activeInHierarchy)
					continue;
				foreach (BoxCollider box in go.GetComponents<BoxCollider>())
					if (box.bounds.SqrDistance(position) <= radius * radius)
						return true;
			}
			return false;
		}
	}

	public class Material : Object
	{
	}

	public static class RenderSettings
	{
		public static Material skybox { get; set; }
	}

	public class Texture2D : Object
	{
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public class AudioClip : Object
	{
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> s_Loaded = new Dictionary<string, Object>();

		/// <summary>
		/// A TextAsset from Resources/path.xml or .txt beside the assembly when there is one; else
		/// the missing art: a blank placeholder object named after the path, with an Animation.
		/// </summary>
		public static Object Load(string path)
		{
			return Load<Object>(path);
		}

		public static T Load<T>(string path) where T : Object
		{
			if (s_Loaded.TryGetValue(typeof(T).Name + ":" + path, out Object cached) && cached)
				return (T)cached;
			Object asset = null;
			foreach (string ext in new[] { ".xml", ".txt" })
			{
				string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
				if (File.Exists(file) && typeof(T).IsAssignableFrom(typeof(TextAsset)))
				{
					asset = new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
					break;
				}
			}
			if (asset == null && typeof(T).IsAssignableFrom(typeof(GameObject)))
			{
				GameObject go = new GameObject(Path.GetFileName(path));
				go.m_IsAsset = true;
				GameObject.s_Live.Remove(go);
				go.AddComponent<Animation>();
				asset = go;
			}
			else if (asset == null && typeof(T) == typeof(AudioClip))
			{
				asset = new AudioClip { name = Path.GetFileName(path) };
			}
			if (asset != null)
				s_Loaded[typeof(T).Name + ":" + path] = asset;
			return (T)asset;
		}
	}

	/// <summary>
	/// Values kept in memory and written to one file under Application.persistentDataPath on
	/// Save(); the file is read on first use.
	/// </summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> s_Values;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		static Dictionary<string, string> Values
		{
			get
			{
				if (s_Values == null)
					ReloadFromDisk();
				return s_Values;
			}
		}

		/// <summary>
		/// Host side: drops what is in memory and reads the file again, as a new start of the
		/// game would.
		/// </summary>
		public static void ReloadFromDisk()
		{
			s_Values = new Dictionary<string, string>();
			if (!File.Exists(FilePath))
				return;
			foreach (string line in File.ReadAllLines(FilePath))
			{
				int tab = line.IndexOf('\t');
				if (tab > 0)
					s_Values[Uri.UnescapeDataString(line.Substring(0, tab))] = Uri.UnescapeDataString(line.Substring(tab + 1));
			}
		}

		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllLines(FilePath, Values.Select(kv => Uri.EscapeDataString(kv.Key) + "\t" + Uri.EscapeDataString(kv.Value)));
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			return Values.TryGetValue(key, out string v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i) ? i : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Values[key] = value.ToString(CultureInfo.InvariantCulture);
		}

		public static string GetString(string key, string defaultValue = "")
		{
			return Values.TryGetValue(key, out string v) ? v : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			Values[key] = value;
		}

		public static bool HasKey(string key)
		{
			return Values.ContainsKey(key);
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool mute;

		public bool isPlaying { get; private set; }
		public bool isPaused { get; private set; }

		public void Play()
		{
			isPlaying = clip != null;
			isPaused = false;
		}

		public void Stop()
		{
			isPlaying = false;
			isPaused = false;
		}

		public void Pause()
		{
			if (isPlaying)
			{
				isPlaying = false;
				isPaused = true;
			}
		}

		public void UnPause()
		{
			if (isPaused)
			{
				isPlaying = true;
				isPaused = false;
			}
		}
	}

	/// <summary>
	/// Legacy animation: Play(name) plays that clip; the placeholder clips last one second of game
	/// time.
	/// </summary>
	public class Animation : Behaviour
	{
		public const float ClipLength = 1f;

		float m_EndTime = -1f;

		public bool Play(string animation)
		{
			m_EndTime = Time.time + ClipLength;
			return true;
		}

		public bool isPlaying { get { return Time.time < m_EndTime; } }
	}

	public sealed class WaitForSeconds
	{
		internal readonly float m_Seconds;

		public WaitForSeconds(float seconds)
		{
			m_Seconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame
	{
	}

	/// <summary>
	/// The bridge to the device's Java classes. No device is here, so each call is logged.
	/// </summary>
	public class AndroidJavaClass
	{
		readonly string m_ClassName;

		public AndroidJavaClass(string className)
		{
			m_ClassName = className;
		}

		public void CallStatic(string methodName, params object[] args)
		{
			Debug.Log("Java: " + m_ClassName + "." + methodName + "(" + string.Join(", ", args) + ")");
		}
	}
}
