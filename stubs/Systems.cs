// Stand-in for the Unity engine's services the scripts call: time, input, physics (box colliders,
// triggers, raycasts), cameras, PlayerPrefs, Application, screen and system info, audio and
// animation components. It keeps state and answers; it draws and plays nothing.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		public static float time;
		public static float deltaTime;
		public static float timeScale = 1;
		public static float fixedDeltaTime = 0.02f;
	}

	public enum KeyCode { None, Escape }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position, deltaPosition;
	}

	/// <summary>The host sets one frame's input in the fields below; it is cleared after the frame.</summary>
	public static class Input
	{
		public static Vector3 mousePosition;
		public static Touch[] touches = new Touch[0];
		public static KeyCode keyUp;
		public static bool mouseDown, mouseUp;

		public static int touchCount { get { return touches.Length; } }
		public static bool GetKeyUp(KeyCode key) { return key != KeyCode.None && key == keyUp; }
		/// <summary>
		/// Only the left button is recognised here, unlike Unity, which also reports buttons 1 and
		/// 2.
		/// </summary>
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }

		internal static void Clear()
		{
			touches = new Touch[0];
			keyUp = KeyCode.None;
			mouseDown = mouseUp = false;
		}
	}

	/// <summary>A box collider: size about the object's position plus center.</summary>
	public class Collider : Component
	{
		public bool isTrigger;
		public Vector3 center;
		public Vector3 size = Vector3.one;
		/// <summary>
		/// Unlike Unity, the bounds ignore the object's rotation and scale, so every collider stays
		/// an axis-aligned box of exactly size.
		/// </summary>
		public Bounds bounds { get { return new Bounds(transform.position + center, size); } }
	}

	public static class Physics
	{
		internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		static List<Collider> Colliders()
		{
			return Host.Live().SelectMany(go => go.components.OfType<Collider>()).ToList();
		}

		public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask = -1)
		{
			hit = new RaycastHit();
			bool any = false;
			float d;
			foreach (var c in Colliders())
				if ((layerMask & (1 << c.gameObject.layer)) != 0 && c.bounds.IntersectRay(ray, out d) && d <= distance && (!any || d < hit.distance))
				{
					hit = new RaycastHit { point = ray.origin + ray.direction * d, distance = d, collider = c };
					any = true;
				}
			return any;
		}

		/// <summary>OnTriggerEnter on the first step two colliders (one a trigger) overlap, OnTriggerStay after.</summary>
		internal static void Triggers()
		{
			// Unlike Unity, no Rigidbody is needed for a trigger pair, and OnTriggerExit is never
			// sent: a pair that stops overlapping just drops out of touching.
			var now = new HashSet<(Collider, Collider)>();
			var all = Colliders();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					if (a.gameObject == b.gameObject || !(a.isTrigger || b.isTrigger) || !a.bounds.Intersects(b.bounds)) continue;
					now.Add((a, b));
					string message = touching.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter";
					a.SendMessage(message, b);
					b.SendMessage(message, a);
				}
			touching = now;
		}
	}

	/// <summary>The game's top-down orthographic camera: it looks straight down from its position.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public Rect pixelRect = new Rect(0, 0, Screen.width, Screen.height);
		public int pixelWidth { get { return (int)pixelRect.width; } }
		public int pixelHeight { get { return (int)pixelRect.height; } }

		public static Camera main
		{
			get { var go = GameObject.FindGameObjectWithTag("MainCamera"); return go != null ? go.camera : null; }
		}

		public static Camera mainCamera { get { return main; } }

		/// <summary>The ray goes straight down through the world point that the screen point shows.</summary>
		public Ray ScreenPointToRay(Vector3 p)
		{
			// Unlike Unity, the camera's rotation is ignored: screen x maps to world x and screen
			// y to world z, one pixel being orthographicSize over half the pixel height.
			float unit = orthographicSize / (pixelRect.height / 2);
			Vector3 c = transform.position;
			return new Ray(new Vector3(c.x + (p.x - pixelRect.x - pixelRect.width / 2) * unit, c.y,
				c.z + (p.y - pixelRect.y - pixelRect.height / 2) * unit), Vector3.down);
		}
	}

	/// <summary>Kept in a JSON file (PLAYERPREFS_PATH, or the user's local data folder).</summary>
	public static class PlayerPrefs
	{
		static string file = Environment.GetEnvironmentVariable("PLAYERPREFS_PATH")
			?? System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "rts-battle", "prefs.json");
		static Dictionary<string, string> data;

		public static string Path { get { return file; } set { file = value; data = null; } }

		static Dictionary<string, string> Data
		{
			get
			{
				if (data == null)
					data = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();
				return data;
			}
		}

		static string Get(string key, char type)
		{
			string v;
			return Data.TryGetValue(key, out v) && v[0] == type ? v.Substring(2) : null;
		}

		public static int GetInt(string key, int defaultValue = 0) { string v = Get(key, 'i'); return v == null ? defaultValue : int.Parse(v); }
		public static float GetFloat(string key, float defaultValue = 0) { string v = Get(key, 'f'); return v == null ? defaultValue : float.Parse(v, CultureInfo.InvariantCulture); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, 's') ?? defaultValue; }
		public static void SetInt(string key, int value) { Data[key] = "i:" + value; }
		public static void SetFloat(string key, float value) { Data[key] = "f:" + value.ToString("R", CultureInfo.InvariantCulture); }
		public static void SetString(string key, string value) { Data[key] = "s:" + value; }
		public static void DeleteAll() { Data.Clear(); }

		public static void Save()
		{
			Directory.CreateDirectory(System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(file)));
			File.WriteAllText(file, JsonSerializer.Serialize(Data));
		}
	}

	public enum SystemLanguage { English, Russian }

	public static class Application
	{
		public static string loadedLevelName = "";

		/// <summary>From LANG: ru... gives Russian, anything else English.</summary>
		public static SystemLanguage systemLanguage
		{
			get { return (Environment.GetEnvironmentVariable("LANG") ?? "").StartsWith("ru") ? SystemLanguage.Russian : SystemLanguage.English; }
		}

		public static void LoadLevel(string name)
		{
			// Unlike Unity, which loads the named scene, this stub only records the name after
			// Host.EndScene.
			Host.EndScene();
			loadedLevelName = name;
		}

		public static void Quit()
		{
			Host.Broadcast("OnApplicationQuit");
			Host.EndScene();
			PlayerPrefs.Save();
		}
	}

	public static class Screen
	{
		public static int width = 1024;
		public static int height = 768;
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class SystemInfo
	{
		/// <summary>This machine's RAM in MB.</summary>
		public static int systemMemorySize = (int)(long.Parse(File.ReadLines("/proc/meminfo").First().Split(' ', StringSplitOptions.RemoveEmptyEntries)[1]) / 1024);

		/// <summary>No GPU here.</summary>
		public static int graphicsMemorySize = 0;
	}

	public static class QualitySettings
	{
		static int level;
		public static void SetQualityLevel(int index) { level = index; }
		public static int GetQualityLevel() { return level; }
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public enum WrapMode { Default, Once, Loop }

	public class AnimationState
	{
		public int layer;
	}

	public class AnimationClip : Object { }

	/// <summary>Keeps the clip that plays; CrossFade switches to it at once.</summary>
	public class Animation : Behaviour
	{
		public WrapMode wrapMode;
		string playing;
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationState this[string name]
		{
			// An unknown name gets a new state here, where Unity returns null.
			get { if (!states.ContainsKey(name)) states[name] = new AnimationState(); return states[name]; }
		}

		public void Stop() { playing = null; }
		public void CrossFade(string name) { playing = name; }
		public bool IsPlaying(string name) { return playing == name; }
	}

	public class Material : Object { }
	public class Texture : Object { }

	public class MeshRenderer : Component
	{
		public Material material;
	}
}
