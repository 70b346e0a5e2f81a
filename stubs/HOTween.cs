// Replacement for the HOTween tween library and its path component: only the calls that HOPathDemoBrain makes,
// written from those calls. A path tween moves its target along the HOPath's points at even speed.
using System.Linq;
using UnityEngine;

namespace Holoville.HOTween
{
	public enum LoopType { Restart }
	public enum EaseType { Linear }

	public class TweenParms
	{
		internal Path.PlugVector3Path path;
		internal int loops = 1;

		/// <summary>Only "position" along a path is tweened here.</summary>
		public TweenParms Prop(string property, object plugin) { path = (Path.PlugVector3Path)plugin; return this; }
		/// <summary>-1 loops for ever; Restart starts each lap at the path's start.</summary>
		public TweenParms Loops(int count, LoopType type) { loops = count; return this; }
		public TweenParms Ease(EaseType ease) { return this; }
	}

	public static class HOTween
	{
		public static void Init(bool permanentInstance, bool renameInstance, bool allowEditor) { }

		public static void To(object target, float duration, TweenParms parms)
		{
			var run = ((Transform)target).gameObject.AddComponent<Path.PathTween>();
			run.duration = duration;
			run.parms = parms;
		}
	}
}

namespace Holoville.HOTween.Path
{
	/// <summary>A path's points, set by the scene.</summary>
	public class HOPath : MonoBehaviour
	{
		public Vector3[] points;
		public PlugVector3Path MakePlugVector3Path() { return new PlugVector3Path { points = points }; }
	}

	public class PlugVector3Path
	{
		internal Vector3[] points;
		internal bool orient;
		public PlugVector3Path OrientToPath() { orient = true; return this; }
	}

	public class PathTween : MonoBehaviour
	{
		internal float duration;
		internal TweenParms parms;
		float elapsed;

		void Update()
		{
			var pts = parms.path.points;
			elapsed += Time.deltaTime;
			bool last = parms.loops >= 0 && elapsed >= duration * parms.loops;
			if (last) enabled = false;
			float lap = last ? duration : elapsed % duration;
			float total = Enumerable.Range(1, pts.Length - 1).Sum(i => Vector3.Distance(pts[i - 1], pts[i]));
			float go = lap / duration * total;
			for (int i = 1; i < pts.Length; i++)
			{
				float seg = Vector3.Distance(pts[i - 1], pts[i]);
				if (go > seg && i < pts.Length - 1) { go -= seg; continue; }
				transform.position = pts[i - 1] + (pts[i] - pts[i - 1]) * (seg > 0 ? go / seg : 0);
				if (parms.path.orient) transform.LookAt(pts[i] + (pts[i] - pts[i - 1]));
				break;
			}
		}
	}
}
