// Stand-in for the Unity engine (UnityEngine): the host's side. Unity builds each scene and drives the frames;
// here the start or a test names the scenes, builds what each holds and steps the frames through these calls.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Host
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Tuple<Object, float>> destroys = new List<Tuple<Object, float>>();
		static readonly List<Tuple<float, int, Action, MonoBehaviour>> timers = new List<Tuple<float, int, Action, MonoBehaviour>>();
		internal static readonly List<string> scenes = new List<string>();
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();
		internal static string pending;

		internal static IEnumerable<GameObject> Live() { return objects.Where(g => g.activeInHierarchy); }
		internal static List<Collider> Colliders() { return Live().SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled).ToList(); }
		static List<MonoBehaviour> Scripts() { return Live().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList(); }
		internal static void Later(float due, Action run, MonoBehaviour owner = null, int frame = -1) { timers.Add(Tuple.Create(due, frame, run, owner)); }

		/// <summary>Names the build's scenes in order: their place is their build index.</summary>
		public static void SetScenes(params string[] names) { scenes.Clear(); scenes.AddRange(names); }

		/// <summary>What a scene holds: the call builds its objects and sets their scripts' fields.</summary>
		public static void OnLoad(string scene, Action build) { builders[scene] = build; }

		/// <summary>Replaces every object with the named scene's, at once.</summary>
		public static void Load(string scene)
		{
			foreach (var g in objects) g.destroyed = true;
			objects.Clear(); timers.Clear(); destroys.Clear(); touching.Clear();
			pending = null;
			Application.loadedLevelName = scene;
			Application.loadedLevel = scenes.IndexOf(scene);
			Action build;
			if (builders.TryGetValue(scene, out build)) build();
		}

		/// <summary>One frame of the given real seconds, in Unity's order.</summary>
		public static void Frame(float seconds = 0.02f)
		{
			Time.frameCount++;
			Time.deltaTime = seconds * Time.timeScale;
			Time.now += Time.deltaTime;
			Time.real += seconds;
			foreach (var b in Scripts().Where(b => !b.awoken)) { b.awoken = true; b.Call("Awake"); }
			foreach (var b in Scripts().Where(b => b.enabled && !b.started)) { b.started = true; b.Call("Start"); }
			Each("Update");
			foreach (var c in Live().SelectMany(g => g.components).ToList()) c.Step();
			foreach (var t in timers.Where(t => t.Item1 <= Time.now + 1e-5 && t.Item2 < Time.frameCount).ToList())
			{
				timers.Remove(t);
				if (t.Item4 == null || t.Item4) t.Item3();
			}
			Triggers();
			Each("LateUpdate");
			foreach (var d in destroys.Where(d => d.Item2 <= Time.now + 1e-5).ToList()) { destroys.Remove(d); Remove(d.Item1); }
			if (pending != null) Load(pending);
			Input.keys.Clear();
			Input.mouseDown = Input.mouseUp = false;
		}

		/// <summary>Frames for the given real seconds.</summary>
		public static void Run(float seconds, float step = 0.02f)
		{
			for (float t = 0; t < seconds - 1e-4f; t += step) Frame(step);
		}

		/// <summary>Quitting: OnApplicationQuit to the scripts.</summary>
		public static void Quit() { foreach (var b in Scripts()) b.Call("OnApplicationQuit"); }

		/// <summary>Puts the engine, and the plug-in stand-ins, back as they are at launch.</summary>
		public static void Reset()
		{
			Load("");
			scenes.Clear(); builders.Clear();
			Time.timeScale = 1; Time.deltaTime = 0; Time.now = Time.real = 0; Time.frameCount = 0;
			Input.mousePosition = Vector3.zero; Input.mouseHeld = false; Input.touches.Clear();
			Screen.width = 960; Screen.height = 640;
			Application.platform = RuntimePlatform.LinuxPlayer;
			Application.openedURL = null;
			PlayerPrefs.prefs.Clear();
			GssAdSdk.MelrovikAds.calls.Clear();
			GssAdSdk.MelrovikAds.melrovikAdsSdk_initialized = GssAdSdk.MelrovikAds.videoAdAvailable = false;
			GSSAndroidInApp.AndroidInAppPurchases.Forget();
		}

		static void Each(string message)
		{
			foreach (var b in Scripts())
				if (b.started && b.enabled && b.gameObject.activeInHierarchy && !b.destroyed) b.Call(message);
		}

		internal static void Remove(Object o)
		{
			o.destroyed = true;
			var g = o as GameObject;
			if (g != null)
			{
				objects.Remove(g);
				foreach (var child in g.transform.Children.ToList()) Remove(child.gameObject);
			}
			var c = o as Component;
			if (c != null) c.gameObject.components.Remove(c);
		}

		/// <summary>Trigger messages to the scripts of both objects while a trigger box overlaps another collider.
		/// A pair whose collider is switched off or gone is dropped without a message.</summary>
		static void Triggers()
		{
			var cols = Colliders();
			var now = new HashSet<Tuple<Collider, Collider>>();
			for (int i = 0; i < cols.Count; i++)
				for (int j = i + 1; j < cols.Count; j++)
					if (cols[i].gameObject != cols[j].gameObject && (cols[i].isTrigger || cols[j].isTrigger) && cols[i].Overlaps(cols[j]))
						now.Add(Tuple.Create(cols[i], cols[j]));
			foreach (var p in now) Send(p, touching.Contains(p) ? "OnTriggerStay" : "OnTriggerEnter");
			foreach (var p in touching.Where(p => !now.Contains(p) && cols.Contains(p.Item1) && cols.Contains(p.Item2)).ToList())
				Send(p, "OnTriggerExit");
			touching = now;
		}

		static void Send(Tuple<Collider, Collider> p, string message)
		{
			p.Item1.SendMessage(message, p.Item2);
			p.Item2.SendMessage(message, p.Item1);
		}
	}
}
