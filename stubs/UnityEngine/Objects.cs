// Stand-in for the Unity engine (UnityEngine): objects, components, scripts and transforms, as the game's scripts use them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		/// <summary>As in Unity, a destroyed object, or a component of one, reads as false.</summary>
		public static implicit operator bool(Object o)
		{
			var c = o as Component;
			return o != null && !o.destroyed && (c == null || !c.gameObject.destroyed);
		}
		public override string ToString() { return name; }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var source = original as GameObject;
			if (source == null) throw new ArgumentException("The Object you want to instantiate is null.");
			var copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.transform.localScale = source.transform.localScale;
			// Only the source's own components are copied, as shallow clones that share their
			// field values, and its children are not copied. Unity's Instantiate clones the whole
			// hierarchy.
			foreach (var c in source.components.Where(c => !(c is Transform)))
				copy.Attach(c.Copy());
			return copy;
		}

		public static void Destroy(Object obj, float t = 0) { Host.destroys.Add(Tuple.Create(obj, Time.time + t)); }
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool activeSelf = true;
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name = "New Game Object")
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			Host.objects.Add(this);
		}

		internal T Attach<T>(T c) where T : Component { c.gameObject = this; components.Add(c); return c; }

		/// <summary>
		/// This only sets the flag. Unity's SetActive also sends OnEnable or OnDisable to the
		/// object's scripts, which this setter does not.
		/// </summary>
		public void SetActive(bool value) { activeSelf = value; }
		public bool activeInHierarchy { get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public T AddComponent<T>() where T : Component, new() { return Attach(new T()); }
		public Component AddComponent(string type)
		{
			var t = typeof(Component).Assembly.GetTypes().First(x => x.Name == type && typeof(Component).IsAssignableFrom(x));
			return Attach((Component)Activator.CreateInstance(t));
		}
		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }
		public T[] GetComponents<T>() where T : Component { return components.OfType<T>().ToArray(); }
		public Component GetComponent(string type)
		{
			return components.FirstOrDefault(c => { for (var t = c.GetType(); t != null; t = t.BaseType) if (t.Name == type) return true; return false; });
		}

		public static GameObject Find(string name) { return Host.Live().FirstOrDefault(g => g.name == name); }
		public static GameObject FindWithTag(string tag) { return Host.Live().FirstOrDefault(g => g.tag == tag); }
		public static GameObject FindGameObjectWithTag(string tag) { return FindWithTag(tag); }

		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		internal Component Copy() { return (Component)MemberwiseClone(); }
		internal virtual void Step() { }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public Component GetComponent(string type) { return gameObject.GetComponent(type); }
		public Animation animation { get { return gameObject.animation; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Camera camera { get { return gameObject.camera; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }

		/// <summary>Calls the named method, private ones too, on every script of this object.</summary>
		public void SendMessage(string method, object value = null)
		{
			// A script without the method is passed over silently. Unity's SendMessage reports an
			// error by default when no script receives the call.
			foreach (var b in gameObject.components.OfType<MonoBehaviour>().ToList())
				b.Call(method, value);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		internal void Call(string method, object arg = null)
		{
			for (var t = GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
			{
				var m = t.GetMethod(method, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public
					| System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly);
				if (m == null) continue;
				try { m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { arg }); }
				catch (System.Reflection.TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
				return;
			}
		}

		/// <summary>Calls the method after the given seconds of scaled time.</summary>
		public void Invoke(string method, float time) { Host.Later(Time.time + time, () => Call(method), this); }

		/// <summary>Runs to the first yield now; WaitForSeconds counts scaled time, null waits a frame.</summary>
		public void StartCoroutine(IEnumerator routine)
		{
			if (!routine.MoveNext()) return;
			// Anything yielded other than WaitForSeconds, including a nested coroutine, is treated
			// like null. Unity waits for a nested coroutine to finish before resuming.
			var wait = routine.Current as WaitForSeconds;
			int frame = Time.frameCount;
			Host.Later(Time.time + (wait == null ? 0 : wait.seconds), () => StartCoroutine(routine), this, frame);
		}

		public static void print(object message) { Console.WriteLine(message); }
	}

	public class WaitForSeconds
	{
		public readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Transform : Component
	{
		Vector3 local;
		Quaternion localRot = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		Transform parentT;
		readonly List<Transform> children = new List<Transform>();

		/// <summary>Host side: the child keeps its local position, rotation and scale.</summary>
		public Transform parent
		{
			get { return parentT; }
			// Unity's parent setter keeps the world position instead, changing the local values to
			// match.
			set { if (parentT != null) parentT.children.Remove(this); parentT = value; if (value != null) value.children.Add(this); }
		}
		public Transform root { get { return parentT == null ? this : parentT.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int i) { return children[i]; }
		internal IEnumerable<Transform> Children { get { return children; } }

		public Vector3 localPosition { get { return local; } set { local = value; } }
		public Vector3 position
		{
			// World position here leaves out the parents' scale. Unity applies that scale, so the
			// two differ under a scaled parent.
			get { return parentT == null ? local : parentT.position + parentT.rotation * local; }
			set { local = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * (value - parentT.position); }
		}
		public Quaternion localRotation { get { return localRot; } set { localRot = value; } }
		public Quaternion rotation
		{
			get { return parentT == null ? localRot : parentT.rotation * localRot; }
			set { localRot = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return localRot.eulerAngles; } set { localRot = Quaternion.Euler(value); } }
		internal Vector3 lossyScale { get { return parentT == null ? localScale : Vector3.Scale(parentT.lossyScale, localScale); } }

		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public void LookAt(Transform target) { LookAt(target.position); }
		public void LookAt(Vector3 point) { rotation = Quaternion.LookRotation(point - position); }
		public void Rotate(Vector3 eulers) { rotation = rotation * Quaternion.Euler(eulers); }
		public void Translate(float x, float y, float z) { position += rotation * new Vector3(x, y, z); }
		public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }
	}

	[AttributeUsage(AttributeTargets.All)]
	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}
}
