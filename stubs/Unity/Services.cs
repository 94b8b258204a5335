// Stand-in for the Unity engine (not on NuGet): its services. Time, Input, Screen, Application,
// Camera, Physics, PlayerPrefs, Resources, audio, particles and Debug, with only the members the
// game's scripts call. The screen is 960 by 640; the camera is orthographic at 64 pixels a unit.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public enum KeyCode
	{
		Escape
	}

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
		public Vector2 deltaPosition;

		public Touch(TouchPhase phase, Vector2 position, Vector2 deltaPosition)
		{
			this.phase = phase;
			this.position = position;
			this.deltaPosition = deltaPosition;
		}
	}

	public class Gyroscope
	{
		public Quaternion attitude = Quaternion.identity;
	}

	// The host sets the next frame's touches and keys (Host.SetTouches, Host.PressKey); they hold
	// for that frame only. The tilt holds until it is set again.
	public static class Input
	{
		private static Touch[] touches = new Touch[0];
		private static List<KeyCode> keys = new List<KeyCode>();
		internal static Touch[] nextTouches = new Touch[0];
		internal static List<KeyCode> nextKeys = new List<KeyCode>();

		public static Vector3 acceleration { get; internal set; }

		public static Gyroscope gyro { get; } = new Gyroscope();

		public static int touchCount
		{
			get { return touches.Length; }
		}

		public static Touch GetTouch(int index)
		{
			return touches[index];
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return keys.Contains(key);
		}

		internal static void BeginFrame()
		{
			touches = nextTouches;
			keys = nextKeys;
			nextTouches = new Touch[0];
			nextKeys = new List<KeyCode>();
		}

		internal static void EndFrame()
		{
			touches = new Touch[0];
			keys = new List<KeyCode>();
		}
	}

	public static class Screen
	{
		public static int width
		{
			get { return 960; }
		}

		public static int height
		{
			get { return 640; }
		}

		public static int sleepTimeout { get; set; }
		public static bool fullScreen { get; set; }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Application
	{
		public static int targetFrameRate { get; set; }
		public static string loadedLevelName { get; private set; }

		public static void LoadLevel(string name)
		{
			loadedLevelName = name;
			Host.LoadScene(name, false);
		}

		public static void LoadLevelAdditive(string name)
		{
			loadedLevelName = name;
			Host.LoadScene(name, true);
		}
	}

	public class Camera : Behaviour
	{
		private const float pixelsPerUnit = 64f;

		// the active camera tagged "MainCamera"
		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
				{
					Camera camera = go.GetComponent<Camera>();
					if (camera != null && camera.enabled)
						return camera;
				}
				return null;
			}
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 origin = transform.position;
			origin.x += (position.x - Screen.width / 2f) / pixelsPerUnit;
			origin.y += (position.y - Screen.height / 2f) / pixelsPerUnit;
			return new Ray(origin, Vector3.forward);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 offset = position - transform.position;
			return new Vector3(offset.x * pixelsPerUnit + Screen.width / 2f, offset.y * pixelsPerUnit + Screen.height / 2f, offset.z);
		}
	}

	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction.normalized;
		}
	}

	public struct RaycastHit
	{
		public Transform transform;
		public Vector3 point;
	}

	public class BoxCollider : Component
	{
		public bool enabled = true;
		public Vector3 center;
		public Vector3 size = new Vector3(1f, 1f, 1f);
	}

	// Casts against the enabled BoxColliders of active objects; the nearest hit wins. A collider
	// that the ray (or sphere) starts inside is not hit.
	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			return SphereCast(ray, 0f, out hitInfo, distance);
		}

		public static bool SphereCast(Ray ray, float radius, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			float nearest = distance;
			bool didHit = false;
			foreach (BoxCollider box in Object.FindObjectsOfType<BoxCollider>())
			{
				if (!box.enabled)
					continue;
				Vector3 scale = box.transform.lossyScale;
				Vector3 center = box.transform.position + Vector3.Scale(scale, box.center);
				Vector3 half = Vector3.Scale(scale, box.size) / 2f;
				float enter = 0f;
				float exit = float.MaxValue;
				if (!Slab(ray.origin.x, ray.direction.x, center.x, Math.Abs(half.x) + radius, ref enter, ref exit)
					|| !Slab(ray.origin.y, ray.direction.y, center.y, Math.Abs(half.y) + radius, ref enter, ref exit)
					|| !Slab(ray.origin.z, ray.direction.z, center.z, Math.Abs(half.z) + radius, ref enter, ref exit))
					continue;
				if (enter <= 0f || enter > nearest)
					continue;
				nearest = enter;
				didHit = true;
				hitInfo.transform = box.transform;
				hitInfo.point = ray.origin + ray.direction * enter;
			}
			return didHit;
		}

		private static bool Slab(float origin, float direction, float center, float half, ref float enter, ref float exit)
		{
			if (Math.Abs(direction) < 1E-06f)
				return Math.Abs(origin - center) <= half;
			float t1 = (center - half - origin) / direction;
			float t2 = (center + half - origin) / direction;
			enter = Math.Max(enter, Math.Min(t1, t2));
			exit = Math.Min(exit, Math.Max(t1, t2));
			return enter <= exit;
		}
	}

	// Kept in memory, written to PlayerPrefs.txt beside the program on Save and read back when the
	// program starts. DeleteAll is for tests.
	public static class PlayerPrefs
	{
		private static string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
		private static Dictionary<string, int> values = new Dictionary<string, int>();

		static PlayerPrefs()
		{
			if (!File.Exists(file))
				return;
			foreach (string line in File.ReadAllLines(file))
			{
				string[] pair = line.Split('\t');
				values[pair[0]] = int.Parse(pair[1]);
			}
		}

		public static int GetInt(string key)
		{
			return GetInt(key, 0);
		}

		public static int GetInt(string key, int defaultValue)
		{
			int value;
			return values.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			values[key] = value;
		}

		public static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, int> pair in values)
				lines.Add(pair.Key + "\t" + pair.Value);
			File.WriteAllLines(file, lines);
		}

		public static void DeleteAll()
		{
			values.Clear();
		}
	}

	// Text assets are <path>.txt in the Resources folder beside the program. A prefab is the
	// template the host registered under that name; a prefab or clip without one is missing art and
	// comes back as a blank placeholder of that name.
	public static class Resources
	{
		public static Object Load(string path)
		{
			return Load(path, typeof(GameObject));
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			if (systemTypeInstance == typeof(TextAsset))
			{
				string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
				return File.Exists(file) ? new TextAsset(File.ReadAllText(file)) : null;
			}
			if (systemTypeInstance == typeof(AudioClip))
				return new AudioClip(path);
			return Host.Prefab(path);
		}

		public static void UnloadUnusedAssets()
		{
		}
	}

	public class TextAsset : Object
	{
		public string text { get; private set; }

		public TextAsset(string text)
		{
			this.text = text;
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	// A blank clip: silent, one second long.
	public class AudioClip : Object
	{
		public float length = 1f;

		public AudioClip(string name)
		{
			this.name = name;
		}
	}

	public class AudioSource : Behaviour
	{
		private bool playing;
		private float startTime;

		public AudioClip clip;
		public bool loop;

		public bool isPlaying
		{
			get { return playing && clip != null && (loop || Time.time - startTime < clip.length); }
		}

		public void Play()
		{
			playing = true;
			startTime = Time.time;
		}

		public void Stop()
		{
			playing = false;
		}
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}
}
