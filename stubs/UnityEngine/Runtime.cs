// Stand-in for the Unity engine (UnityEngine): time, input, logging, saved settings, resources,
// trigger colliders and ray casts, the camera, and plain stand-ins for sound and particles.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		/// <summary>
		/// Every frame lasts exactly 1/30 s here, so Step advances time by the same amount each
		/// call. Unity measures the real time between frames.
		/// </summary>
		public static float deltaTime { get { return 1f / 30; } }
		public static int frameCount;
	}

	public enum KeyCode { None, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, Escape, Space, Mouse0 }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public struct Touch { public TouchPhase phase; }

	/// <summary>Set by the host between frames: a key pressed stays held until released.</summary>
	public static class Input
	{
		static HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		public static Vector3 mousePosition;
		public static int touchCount;
		public static Touch GetTouch(int index) { return new Touch(); }
		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
		public static void Press(KeyCode key) { if (held.Add(key)) down.Add(key); }
		public static void Release(KeyCode key) { if (held.Remove(key)) up.Add(key); }
		internal static void EndFrame() { down.Clear(); up.Clear(); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("ERROR " + message); }
	}

	public static class Application
	{
		public static string dataPath = AppContext.BaseDirectory.TrimEnd('/', '\\');
	}

	/// <summary>Integer settings kept in a text file, one "key=value" a line; in memory only until a file is chosen.</summary>
	public static class PlayerPrefs
	{
		static string file;
		static Dictionary<string, int> values = new Dictionary<string, int>();

		public static void UseFile(string path)
		{
			file = path;
			values = File.Exists(path)
				? File.ReadAllLines(path).Select(l => l.Split('=')).Where(p => p.Length == 2).ToDictionary(p => p[0], p => int.Parse(p[1]))
				: new Dictionary<string, int>();
		}
		public static int GetInt(string key, int defaultValue) { return values.TryGetValue(key, out int v) ? v : defaultValue; }
		public static void SetInt(string key, int value)
		{
			values[key] = value;
			// Every SetInt rewrites the whole file at once when a file has been chosen. Unity
			// keeps changes in memory until PlayerPrefs.Save or until the application quits.
			if (file != null) File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
		}
	}

	public class TextAsset : Object
	{
		readonly string text;
		public TextAsset(string text) { this.text = text; }
		public override string ToString() { return text; }
	}

	/// <summary>Text files under the output's Resources folder (any extension), or templates the host registered.</summary>
	public static class Resources
	{
		public static Object Load(string path)
		{
			if (Engine.templates.TryGetValue(path, out GameObject template)) return template;
			string dir = Path.Combine(Application.dataPath, "Resources", Path.GetDirectoryName(path));
			string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
			return file == null ? null : new TextAsset(File.ReadAllText(file));
		}
	}

	/// <summary>A trigger volume; world size follows the transform's scale, rotation is not applied to boxes.</summary>
	public class Collider : Component
	{
		public bool enabled = true;
		public Vector3 center;
		internal Vector3 worldCenter, half;
		internal float worldRadius;
		internal virtual void Prepare() { worldCenter = transform.TransformPoint(center); }
		internal Vector3 Closest(Vector3 p)
		{
			if (this is SphereCollider) return worldCenter + (p - worldCenter).normalized * Math.Min(worldRadius, (p - worldCenter).magnitude);
			return new Vector3(Math.Clamp(p.x, worldCenter.x - half.x, worldCenter.x + half.x), Math.Clamp(p.y, worldCenter.y - half.y, worldCenter.y + half.y), Math.Clamp(p.z, worldCenter.z - half.z, worldCenter.z + half.z));
		}
		internal bool Contains(Vector3 p) { return (Closest(p) - p).sqrMagnitude < 1e-10f; }
		internal bool Overlaps(Collider o)
		{
			if (this is SphereCollider && o is SphereCollider) return (worldCenter - o.worldCenter).magnitude < worldRadius + o.worldRadius;
			if (o is SphereCollider) return (Closest(o.worldCenter) - o.worldCenter).magnitude <= o.worldRadius;
			if (this is SphereCollider) return o.Overlaps(this);
			return Math.Abs(worldCenter.x - o.worldCenter.x) <= half.x + o.half.x && Math.Abs(worldCenter.y - o.worldCenter.y) <= half.y + o.half.y && Math.Abs(worldCenter.z - o.worldCenter.z) <= half.z + o.half.z;
		}
		internal bool Raycast(Ray ray, out float distance)
		{
			distance = 0;
			if (Contains(ray.origin)) return false;
			Vector3 o = ray.origin - worldCenter, d = ray.direction;
			if (this is SphereCollider)
			{
				float b = Vector3.Dot(o, d), c = Vector3.Dot(o, o) - worldRadius * worldRadius, disc = b * b - c;
				distance = -b - (float)Math.Sqrt(Math.Max(disc, 0));
				return disc >= 0 && distance >= 0;
			}
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, hs = { half.x, half.y, half.z };
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(ds[i]) < 1e-9f) { if (Math.Abs(os[i]) > hs[i]) return false; continue; }
				float t1 = (-hs[i] - os[i]) / ds[i], t2 = (hs[i] - os[i]) / ds[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			distance = near;
			return near <= far && near >= 0;
		}
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		internal override void Prepare()
		{
			base.Prepare();
			Vector3 s = transform.lossyScale;
			worldRadius = radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		internal override void Prepare()
		{
			base.Prepare();
			Vector3 s = transform.lossyScale;
			half = new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), Math.Abs(size.z * s.z)) * 0.5f;
		}
	}

	public static class Physics
	{
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit) { return Raycast(new Ray(origin, direction), out hit, float.PositiveInfinity); }
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
		{
			hit = new RaycastHit { distance = float.PositiveInfinity };
			foreach (Collider c in Engine.Colliders())
			{
				c.Prepare();
				if (c.Raycast(ray, out float d) && d <= maxDistance && d < hit.distance)
					hit = new RaycastHit { collider = c, distance = d, point = ray.origin + ray.direction * d };
			}
			return hit.collider != null;
		}
	}

	/// <summary>An orthographic camera.</summary>
	public class Camera : Behaviour
	{
		/// <summary>
		/// pixelWidth and pixelHeight are plain fields fixed at 480 by 800 unless the host changes
		/// them. In Unity they are read-only and come from the screen or render target.
		/// </summary>
		public float orthographicSize = 5, pixelWidth = 480, pixelHeight = 800;
		public static Camera main
		{
			get
			{
				GameObject g = Engine.objects.FirstOrDefault(o => !o.destroyed && o.tag == "MainCamera" && o.activeInHierarchy && o.GetComponent<Camera>() != null);
				return g == null ? null : g.GetComponent<Camera>();
			}
		}
		Vector3 Right { get { return transform.rotation * Vector3.right * (orthographicSize * pixelWidth / pixelHeight); } }
		Vector3 Up { get { return transform.rotation * Vector3.up * orthographicSize; } }
		public Ray ScreenPointToRay(Vector3 p)
		{
			Vector3 origin = transform.position + Right * (p.x / pixelWidth * 2 - 1) + Up * (p.y / pixelHeight * 2 - 1);
			return new Ray(origin, transform.forward);
		}
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 d = p - transform.position, r = Right, u = Up;
			return new Vector3((Vector3.Dot(d, r) / r.sqrMagnitude + 1) * pixelWidth / 2, (Vector3.Dot(d, u) / u.sqrMagnitude + 1) * pixelHeight / 2, Vector3.Dot(d, transform.forward));
		}
	}

	/// <summary>Plain stand-in: there is no sound device, so a clip is only noted with its volume.</summary>
	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip lastClip;
		public float lastVolume;
		public void PlayOneShot(AudioClip clip, float volumeScale) { lastClip = clip; lastVolume = volumeScale; }
	}

	/// <summary>Plain stand-in for a legacy particle emitter: nothing is drawn.</summary>
	public class ParticleEmitter : Component
	{
		public bool emit = true;
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
