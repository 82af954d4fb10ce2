// Replacement for the iTween tweening library: MoveTo along a path with an ease, written from the
// scripts' calls. Keys are taken in any case.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum LoopType { none }
	public enum EaseType { linear, easeInCubic, easeOutCubic, easeInQuint }

	Vector3[] path;
	float duration, delay, elapsed;
	EaseType ease;
	string oncomplete;
	GameObject oncompletetarget;
	object oncompleteparams;

	public static Hashtable Hash(params object[] args)
	{
		var h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	/// <summary>Moves the object along the path; a new MoveTo replaces the one running on it.</summary>
	public static void MoveTo(GameObject target, Hashtable args)
	{
		var h = new Hashtable(StringComparer.OrdinalIgnoreCase);
		foreach (DictionaryEntry e in args) h[e.Key] = e.Value;
		iTween tween = target.GetComponent<iTween>() ?? target.AddComponent<iTween>();
		tween.path = (Vector3[])h["path"];
		tween.duration = h.ContainsKey("time") ? Convert.ToSingle(h["time"]) : Length(tween.path) / Convert.ToSingle(h["speed"]);
		tween.delay = h.ContainsKey("delay") ? Convert.ToSingle(h["delay"]) : 0;
		// A missing easetype gives linear here, unlike iTween, whose default ease is easeOutExpo.
		tween.ease = h.ContainsKey("easetype") ? (EaseType)h["easetype"] : EaseType.linear;
		tween.oncomplete = h["oncomplete"] as string;
		tween.oncompletetarget = h["oncompletetarget"] as GameObject ?? target;
		tween.oncompleteparams = h["oncompleteparams"];
		tween.elapsed = 0;
	}

	void Update()
	{
		if (path == null) return;
		elapsed += Time.deltaTime;
		if (elapsed < delay) return;
		float t = duration <= 0 ? 1 : Math.Min(1, (elapsed - delay) / duration);
		transform.position = At(Ease(t) * Length(path));
		if (t < 1) return;
		path = null;
		if (oncomplete != null) oncompletetarget.SendMessage(oncomplete, oncompleteparams, false);
	}

	float Ease(float t)
	{
		switch (ease)
		{
			case EaseType.easeInCubic: return t * t * t;
			case EaseType.easeOutCubic: return 1 - (1 - t) * (1 - t) * (1 - t);
			case EaseType.easeInQuint: return t * t * t * t * t;
			default: return t;
		}
	}

	static float Length(Vector3[] points)
	{
		float length = 0;
		for (int i = 1; i < points.Length; i++) length += (points[i] - points[i - 1]).magnitude;
		return length;
	}

	/// <summary>
	/// The path is followed in straight segments here, whereas iTween runs a curve through the path
	/// points.
	/// </summary>
	Vector3 At(float distance)
	{
		for (int i = 1; i < path.Length; i++)
		{
			float step = (path[i] - path[i - 1]).magnitude;
			if (distance <= step && step > 0) return path[i - 1] + (path[i] - path[i - 1]) * (distance / step);
			distance -= step;
		}
		return path[path.Length - 1];
	}
}
