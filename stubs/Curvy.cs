// Replacement for the Curvy spline package: a curve through the spline's child transforms in order,
// rebuilt when they move, where TF runs 0..1 in proportion to distance along the curve.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public enum CurvyClamping { Clamp, Loop }

public class CurvySpline : MonoBehaviour
{
	const int Steps = 16;
	Vector3[] controls;
	readonly List<Vector3> points = new List<Vector3>();
	readonly List<float> distances = new List<float>();
	int checkedFrame = -1;

	public bool IsInitialized { get { Build(); return points.Count > 1; } }
	float Length { get { return distances.Count == 0 ? 0 : distances[distances.Count - 1]; } }

	/// <summary>
	/// Because TF here is plain distance over length, these two calls are exact inverses. In Curvy,
	/// TF is spread per segment, so there the two values differ.
	/// </summary>
	public float TFToDistance(float tf) { Build(); return tf * Length; }
	public float DistanceToTF(float distance) { Build(); return Length > 0 ? distance / Length : 0; }
	public Vector3 Interpolate(float tf) { Build(); return At(tf * Length); }

	/// <summary>Looking along the curve, world up.</summary>
	public Quaternion GetOrientationFast(float tf)
	{
		Build();
		float d = tf * Length;
		return Quaternion.LookRotation(At(d + 0.01f) - At(d - 0.01f), Vector3.up);
	}

	public Vector3 MoveBy(ref float tf, ref int direction, float distance, CurvyClamping clamping)
	{
		tf += direction * DistanceToTF(distance);
		tf = clamping == CurvyClamping.Clamp ? Math.Clamp(tf, 0, 1) : tf - (float)Math.Floor(tf);
		return Interpolate(tf);
	}

	void Build()
	{
		if (checkedFrame == Time.frameCount && controls != null) return;
		checkedFrame = Time.frameCount;
		Vector3[] now = Engine.Children(gameObject).Select(g => g.transform.position).ToArray();
		if (controls != null && now.SequenceEqual(controls)) return;
		controls = now;
		points.Clear();
		distances.Clear();
		int n = now.Length;
		for (int i = 0; i + 1 < n; i++)
		{
			Vector3 before = i > 0 ? now[i - 1] : 2 * now[i] - now[i + 1], after = i + 2 < n ? now[i + 2] : 2 * now[i + 1] - now[i];
			for (int s = i == 0 ? 0 : 1; s <= Steps; s++) points.Add(CatmullRom(before, now[i], now[i + 1], after, (float)s / Steps));
		}
		for (int i = 0; i < points.Count; i++) distances.Add(i == 0 ? 0 : distances[i - 1] + (points[i] - points[i - 1]).magnitude);
	}

	// centripetal Catmull-Rom: no loops or overshoot where control points are unevenly spaced
	static Vector3 CatmullRom(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float u)
	{
		float t0 = 0, t1 = t0 + Knot(p0, p1), t2 = t1 + Knot(p1, p2), t3 = t2 + Knot(p2, p3), t = t1 + (t2 - t1) * u;
		Vector3 a1 = Lerp(p0, p1, t0, t1, t), a2 = Lerp(p1, p2, t1, t2, t), a3 = Lerp(p2, p3, t2, t3, t);
		return Lerp(Lerp(a1, a2, t0, t2, t), Lerp(a2, a3, t1, t3, t), t1, t2, t);
	}
	static float Knot(Vector3 a, Vector3 b) { return Math.Max((float)Math.Sqrt((b - a).magnitude), 1e-4f); }
	static Vector3 Lerp(Vector3 a, Vector3 b, float ta, float tb, float t) { return a * ((tb - t) / (tb - ta)) + b * ((t - ta) / (tb - ta)); }

	Vector3 At(float distance)
	{
		if (points.Count < 2) return points.Count == 1 ? points[0] : transform.position;
		distance = Math.Clamp(distance, 0, Length);
		int i = distances.BinarySearch(distance);
		if (i >= 0) return points[i];
		i = ~i;
		float step = distances[i] - distances[i - 1];
		return points[i - 1] + (points[i] - points[i - 1]) * (step > 0 ? (distance - distances[i - 1]) / step : 0);
	}
}
