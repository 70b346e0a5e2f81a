// Replacement for the iTween tween script: only the calls that the game's scripts make, written from those calls.
// Each tween is a script on the target that turns, scales or faces it over the frames; a new tween of the same
// kind on an object replaces the running one, unless it heads for the same end.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeOutElastic }

	string kind;
	Vector3 from, to;
	float time, delay, elapsed;
	bool loop, elastic;

	public static Hashtable Hash(params object[] args)
	{
		var h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	static float Get(Hashtable args, string key, float otherwise) { return args.Contains(key) ? Convert.ToSingle(args[key]) : otherwise; }

	/// <summary>Turns by x/y/z whole turns, at speed degrees a second or over time.</summary>
	public static void RotateBy(GameObject target, Hashtable args)
	{
		var turns = new Vector3(Get(args, "x", 0), Get(args, "y", 0), Get(args, "z", 0)) * 360;
		Begin(target, "rotate", Vector3.zero, turns, args.Contains("speed") ? turns.magnitude / Get(args, "speed", 1) : Get(args, "time", 1), args);
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		var s = target.transform.localScale;
		Begin(target, "scale", s, new Vector3(Get(args, "x", s.x), Get(args, "y", s.y), Get(args, "z", s.z)), Get(args, "time", 1), args);
	}

	public static void LookTo(GameObject target, Vector3 point, float time)
	{
		var t = target.transform;
		Begin(target, "look", t.eulerAngles, Quaternion.LookRotation(point - t.position).eulerAngles, time, new Hashtable());
	}

	static void Begin(GameObject target, string kind, Vector3 from, Vector3 to, float time, Hashtable args)
	{
		foreach (var old in target.GetComponents<iTween>())
		{
			if (old.kind != kind || !old.enabled) continue;
			// The same call again, as a held button makes each frame, lets the running tween go on.
			if (old.to == to && kind != "rotate") return;
			old.enabled = false;
			Destroy(old);
		}
		var tween = target.AddComponent<iTween>();
		tween.kind = kind; tween.from = from; tween.to = to; tween.time = time;
		tween.delay = Get(args, "delay", 0);
		tween.loop = "loop".Equals(args["looptype"]);
		tween.elastic = EaseType.easeOutElastic.Equals(args["easetype"]);
	}

	float Ease(float p)
	{
		if (!elastic || p <= 0 || p >= 1) return Mathf.Clamp01(p);
		return (float)(Math.Pow(2, -10 * p) * Math.Sin((p - 0.075) * 2 * Math.PI / 0.3) + 1);
	}

	void Update()
	{
		if (delay > 0) { delay -= Time.deltaTime; return; }
		float before = elapsed;
		elapsed += Time.deltaTime;
		if (kind == "rotate")
			transform.Rotate(to * ((loop ? Time.deltaTime : Mathf.Min(elapsed, time) - Mathf.Min(before, time)) / time));
		else
		{
			float p = Ease(elapsed / time);
			var v = from + (to - from) * p;
			if (kind == "scale") transform.localScale = v;
			else transform.eulerAngles = new Vector3(Mathf.LerpAngle(from.x, to.x, p), Mathf.LerpAngle(from.y, to.y, p), Mathf.LerpAngle(from.z, to.z, p));
		}
		if (elapsed >= time && !loop) { enabled = false; Destroy(this); }
	}
}
