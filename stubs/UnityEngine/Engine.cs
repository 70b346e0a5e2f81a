// Stand-in for the Unity engine (UnityEngine): time, input, screen, application, prefs, resources, cameras,
// colliders, navigation, animation, sound and renderers, with the members that the game's scripts call.
// No rendering, no real physics engine, no sound output: each keeps the state that the scripts set and read back.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime;
		internal static float now, real;
		internal static int frameCount;
		/// <summary>Scaled seconds since the start.</summary>
		public static float time { get { return now; } }
	}

	public enum KeyCode { Escape, Space }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
		public int fingerId;
	}

	/// <summary>Set by the host. mouseDown, mouseUp and keys last one frame; the position, a held button and the
	/// touches stay until the host changes them.</summary>
	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool mouseDown, mouseHeld, mouseUp;
		public static readonly List<Touch> touches = new List<Touch>();
		public static readonly HashSet<string> keys = new HashSet<string>();
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int i) { return touches[i]; }
		public static bool GetKeyDown(string name) { return keys.Contains(name); }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key.ToString().ToLower()); }
	}

	public enum ScreenOrientation { Portrait, LandscapeLeft, LandscapeRight }
	public static class SleepTimeout { public const int NeverSleep = -1; }

	public static class Screen
	{
		public static int width = 960, height = 640;
		public static ScreenOrientation orientation;
		public static int sleepTimeout;
	}

	public enum RuntimePlatform { LinuxPlayer, WindowsPlayer, IPhonePlayer, Android }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static string loadedLevelName = "";
		public static int loadedLevel;
		/// <summary>The last address asked for: there is no browser here.</summary>
		public static string openedURL;

		/// <summary>At the end of the frame; a scene not in the build loads nothing, as in Unity.</summary>
		public static void LoadLevel(string name) { if (Host.scenes.Contains(name)) Host.pending = name; }
		public static void LoadLevel(int index) { if (index >= 0 && index < Host.scenes.Count) Host.pending = Host.scenes[index]; }
		public static void OpenURL(string url) { openedURL = url; Console.WriteLine("OpenURL " + url); }
	}

	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, int> prefs = new Dictionary<string, int>();
		public static int GetInt(string key, int defaultValue = 0) { int v; return prefs.TryGetValue(key, out v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { prefs[key] = value; }
	}

	/// <summary>The game's Resources folder, copied beside the built game: a .prefab loads as a GameObject
	/// outside the scene, anything else as a Texture; null where no file has the name.</summary>
	public static class Resources
	{
		public static Object Load(string path, Type type = null)
		{
			var dir = Path.Combine(AppContext.BaseDirectory, "Resources");
			var file = Directory.Exists(dir) ? Directory.GetFiles(dir, path + ".*").FirstOrDefault() : null;
			if (file == null) return null;
			if (file.EndsWith(".prefab") && (type == null || type == typeof(GameObject)))
			{
				var asset = new GameObject(path);
				Host.objects.Remove(asset);
				return asset;
			}
			return new Texture { name = path };
		}
	}

	public static class Handheld
	{
		/// <summary>No device here: does nothing.</summary>
		public static void Vibrate() { }
	}

	public class AndroidJavaObject { }
	public class AndroidJavaClass : AndroidJavaObject { }

	/// <summary>An orthographic view of orthographicSize half-height along the transform's forward.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public static Camera main { get { var g = GameObject.FindWithTag("MainCamera"); return g == null ? null : g.camera; } }
		float halfWidth { get { return orthographicSize * Screen.width / Screen.height; } }

		public Ray ScreenPointToRay(Vector3 p)
		{
			var t = transform;
			return new Ray(t.position + t.right * ((p.x / Screen.width * 2 - 1) * halfWidth) + t.up * ((p.y / Screen.height * 2 - 1) * orthographicSize), t.forward);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			var d = p - transform.position;
			return new Vector3((Vector3.Dot(d, transform.right) / halfWidth + 1) / 2 * Screen.width,
				(Vector3.Dot(d, transform.up) / orthographicSize + 1) / 2 * Screen.height, Vector3.Dot(d, transform.forward));
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
	}

	public static class Physics
	{
		/// <summary>The nearest enabled collider's box on the ray.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit { distance = float.MaxValue };
			foreach (var c in Host.Colliders())
			{
				float near = 0, far = distance;
				Vector3 min = c.Min, max = c.Max;
				for (int i = 0; i < 3 && near <= far; i++)
				{
					float o = ray.origin[i], d = ray.direction[i];
					if (Math.Abs(d) < 1e-8f) { if (o < min[i] || o > max[i]) far = -1; continue; }
					float t1 = (min[i] - o) / d, t2 = (max[i] - o) / d;
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (near <= far && near < hit.distance) hit = new RaycastHit { collider = c, distance = near };
			}
			return hit.collider != null;
		}
	}

	/// <summary>An axis-aligned box of size times the object's scale, at its position.</summary>
	public class Collider : Behaviour
	{
		public bool isTrigger;
		public Vector3 size = Vector3.one;
		Vector3 half { get { return Vector3.Scale(size, transform.lossyScale) / 2; } }
		internal Vector3 Min { get { return transform.position - half; } }
		internal Vector3 Max { get { return transform.position + half; } }
		internal bool Overlaps(Collider o)
		{
			Vector3 a = Min, b = Max, c = o.Min, d = o.Max;
			return a.x <= d.x && c.x <= b.x && a.y <= d.y && c.y <= b.y && a.z <= d.z && c.z <= b.z;
		}
	}

	public class BoxCollider : Collider { }

	public class CharacterController : Collider
	{
		public void Move(Vector3 motion) { transform.position += motion; }
	}

	/// <summary>Moves its object straight toward destination at speed a second of scaled time.</summary>
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f, acceleration = 8, stoppingDistance;
		public bool hasPath, pathPending;
		public Vector3 velocity;
		Vector3 target;

		public Vector3 destination { get { return target; } set { target = value; hasPath = true; } }
		public float remainingDistance { get { return hasPath ? Vector3.Distance(transform.position, target) : 0; } }

		internal override void Step()
		{
			velocity = Vector3.zero;
			if (!enabled || !hasPath) return;
			var to = target - transform.position;
			float step = speed * Time.deltaTime;
			if (to.magnitude <= Math.Max(step, stoppingDistance)) { if (stoppingDistance <= 0) transform.position = target; hasPath = false; return; }
			velocity = to.normalized * speed;
			transform.position += to.normalized * step;
		}
	}

	public class AnimationState
	{
		public string name;
		public float length;
		public bool loop;
	}

	/// <summary>Clips with a length and loop flag, given by the scene; time is scaled time.</summary>
	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> clips = new Dictionary<string, AnimationState>();
		string current;
		float since;

		/// <summary>Host side: a clip of the scene.</summary>
		public void AddClip(string name, float length, bool loop = false) { clips[name] = new AnimationState { name = name, length = length, loop = loop }; }
		public AnimationState this[string name] { get { AnimationState s; return clips.TryGetValue(name, out s) ? s : null; } }

		/// <summary>A clip already playing keeps its time.</summary>
		public bool Play(string name)
		{
			if (!clips.ContainsKey(name)) return false;
			if (!IsPlaying(name)) { current = name; since = Time.time; }
			return true;
		}

		public bool IsPlaying(string name)
		{
			var s = this[name];
			return current == name && s != null && (s.loop || Time.time - since < s.length);
		}
	}

	public class AudioClip : Object
	{
		public float length;
		/// <summary>Host side: a clip of the given seconds.</summary>
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	/// <summary>No sound output: playing lasts the clip's length in real time, or until Stop, or for ever when it loops.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop, playOnAwake;
		float vol = 1, started = -1;
		public float volume { get { return vol; } set { vol = Mathf.Clamp01(value); } }
		public void Play() { if (clip != null) started = Time.real; }
		public void Stop() { started = -1; }
		public bool isPlaying { get { return started >= 0 && (loop || Time.real - started < clip.length); } }
		public float time { get { return started < 0 ? 0 : Time.real - started; } }
	}

	public class Texture : Object { }
	public class Material { public Texture mainTexture; }

	public class Sprite : Object
	{
		public Rect rect, textureRect;
	}

	public class Renderer : Behaviour
	{
		Material mat;
		public Material material { get { return mat ?? (mat = new Material()); } }
	}

	public class SpriteRenderer : Renderer { public Sprite sprite; }
	public class TrailRenderer : Renderer { }

	public class TextMesh : Component { public string text; }

	/// <summary>A screen rect at transform.position x and y as fractions of the screen, plus pixelInset.</summary>
	public class GUITexture : Behaviour
	{
		public Rect pixelInset;
		public bool HitTest(Vector3 p)
		{
			var at = transform.position;
			return new Rect(at.x * Screen.width + pixelInset.x, at.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height).Contains(p);
		}
	}
}
