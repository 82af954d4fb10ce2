// Stand-in for the Unity engine (UnityEngine): the part of the engine the host drives - scene load,
// templates (prefabs), the frame loop with coroutines, invokes, triggers and end-of-frame destroys,
// Instantiate, SendMessage, and a reset that stands for a domain reload.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Invocation { internal MonoBehaviour owner; internal string method; internal double due; }

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> destroyQueue = new List<Object>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<Invocation> invokes = new List<Invocation>();
		internal static Dictionary<string, GameObject> templates = new Dictionary<string, GameObject>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();
		internal static bool loaded;
		internal static double time;
		const double Epsilon = 1e-5;

		static Dictionary<FieldInfo, object> initial;

		/// <summary>Empties the scene and sets every static field of the stand-ins and of the given assemblies back to its initial value.</summary>
		public static void Reset(params Assembly[] assemblies)
		{
			if (initial == null)
			{
				initial = new Dictionary<FieldInfo, object>();
				foreach (Type t in assemblies.Append(typeof(Engine).Assembly).SelectMany(a => a.GetTypes()))
					if (!t.ContainsGenericParameters && !t.IsDefined(typeof(CompilerGeneratedAttribute)))
						foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
							if (!f.IsLiteral && !f.IsInitOnly && f.Name != nameof(initial)) initial[f] = f.GetValue(null);
			}
			foreach (KeyValuePair<FieldInfo, object> pair in initial) pair.Key.SetValue(null, Fresh(pair.Value));
		}

		// a value like the initial one: values are kept, arrays copied, other objects made anew
		static object Fresh(object value)
		{
			if (value == null || value is string || value.GetType().IsValueType) return value;
			return value is Array a ? a.Clone() : Activator.CreateInstance(value.GetType());
		}

		/// <summary>Takes an object and its children out of the scene as a template, found by Resources.Load under path when one is given.</summary>
		public static GameObject Template(GameObject go, string path = null)
		{
			foreach (GameObject g in Tree(go)) objects.Remove(g);
			if (path != null) templates[path] = go;
			return go;
		}

		/// <summary>Loads the scene the host has built: Awake on every object, Start comes with the first frame.</summary>
		public static void Load()
		{
			loaded = true;
			foreach (GameObject g in objects.ToArray()) if ((object)g.transform.parentT == null) AwakeTree(g);
		}

		public static IEnumerable<GameObject> Roots { get { return objects.Where(g => !g.destroyed && (object)g.transform.parentT == null).ToArray(); } }
		public static IEnumerable<GameObject> Children(GameObject g) { return g.transform.children.Select(t => t.go).ToArray(); }

		/// <summary>Runs one frame of Time.deltaTime; what the host destroyed between frames goes first, as at the end of a frame.</summary>
		public static void Step()
		{
			Destroys();
			Time.frameCount++;
			time += Time.deltaTime;
			var live = new List<MonoBehaviour>();
			foreach (GameObject g in objects.ToArray())
				if (!g.destroyed && g.activeInHierarchy)
					foreach (Component c in g.components.ToArray())
						if (c is MonoBehaviour m && m.enabled && !m.destroyed) live.Add(m);
			foreach (MonoBehaviour m in live)
				if (!m.started)
				{
					m.started = true;
					if (!m.awoken) Awake(m);
					Call(m, "Start", null);
				}
			foreach (MonoBehaviour m in live)
				if (!m.dead && m.enabled && m.gameObject.activeInHierarchy) Call(m, "Update", null);
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done) continue;
				if (c.owner.dead || !c.owner.gameObject.activeInHierarchy) c.done = true;
				else if (Time.frameCount > c.frame && time >= c.due - Epsilon) Advance(c);
			}
			coroutines.RemoveAll(c => c.done);
			foreach (Invocation i in invokes.Where(i => time >= i.due - Epsilon).ToArray())
			{
				invokes.Remove(i);
				if (!i.owner.dead) Call(i.owner, i.method, null);
			}
			Triggers();
			Destroys();
			Input.EndFrame();
		}

		static void Destroys()
		{
			while (destroyQueue.Count > 0)
			{
				Object[] queue = destroyQueue.ToArray();
				destroyQueue.Clear();
				foreach (Object o in queue)
				{
					if (o is GameObject g)
					{
						if ((object)g.transform.parentT != null) g.transform.parentT.children.Remove(g.transform);
						foreach (GameObject d in Tree(g)) { d.destroyed = true; foreach (Component c in d.components) c.destroyed = true; }
					}
					else if (o is Component c) { c.destroyed = true; c.go.components.Remove(c); }
				}
			}
			objects.RemoveAll(g => g.destroyed);
			invokes.RemoveAll(i => i.owner.dead);
		}

		internal static IEnumerable<GameObject> Tree(GameObject g)
		{
			yield return g;
			foreach (Transform t in g.transform.children.ToArray())
				foreach (GameObject d in Tree(t.go)) yield return d;
		}

		internal static void AwakeTree(GameObject g)
		{
			if (!g.activeInHierarchy) return;
			foreach (Component c in g.components.ToArray()) if (c is MonoBehaviour m && !m.awoken) Awake(m);
			foreach (Transform t in g.transform.children.ToArray()) AwakeTree(t.go);
		}
		internal static void Awake(MonoBehaviour m) { m.awoken = true; Call(m, "Awake", null); }

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var c = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(c);
			Advance(c);
			return c;
		}

		static void Advance(Coroutine c)
		{
			try
			{
				if (!c.routine.MoveNext()) { c.done = true; return; }
			}
			catch (Exception e) { Report(c.owner, e); c.done = true; return; }
			c.frame = Time.frameCount;
			// Only WaitForSeconds delays the routine by time. Any other yielded value, including a
			// Coroutine from StartCoroutine, resumes the routine on the next frame, whereas Unity
			// waits for a yielded Coroutine to finish.
			c.due = c.routine.Current is WaitForSeconds w ? time + w.seconds : 0;
		}

		/// <summary>Calls a method by name on a behaviour, passing value when it takes one; an IEnumerator result runs as a coroutine.</summary>
		internal static bool Call(MonoBehaviour m, string method, object value)
		{
			MethodInfo[] found;
			Type type = m.GetType();
			if (!methods.TryGetValue((type, method), out found))
			{
				var list = new List<MethodInfo>();
				for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(x => x.Name == method));
				methods[(type, method)] = found = list.ToArray();
			}
			MethodInfo target = found.FirstOrDefault(x => value != null && x.GetParameters().Length == 1 && x.GetParameters()[0].ParameterType.IsInstanceOfType(value))
				?? found.FirstOrDefault(x => x.GetParameters().Length == 0);
			if (target == null) return false;
			try
			{
				object result = target.Invoke(m, target.GetParameters().Length == 1 ? new[] { value } : null);
				if (result is IEnumerator routine) StartCoroutine(m, routine);
			}
			catch (TargetInvocationException e) { Report(m, e.InnerException); }
			return true;
		}

		static void Report(MonoBehaviour m, Exception e)
		{
			string at = (e.StackTrace ?? "").Split('\n').FirstOrDefault()?.Trim();
			Debug.LogError("Exception in " + m.name + ": " + e.GetType().Name + ": " + e.Message + " " + at);
		}

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original is Component oc ? oc.gameObject : (GameObject)original;
			var map = new Dictionary<object, object>();
			GameObject clone = CloneTree(source, null, map);
			// Only public, writable fields are copied to the clone, and only references to engine
			// objects or arrays of them are pointed at their copies. A List is shared with the
			// original here, while Unity gives the clone its own copy. Unity also copies private
			// fields marked SerializeField.
			foreach (KeyValuePair<object, object> pair in map.ToArray())
				if (pair.Key is Component c)
					foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
						if (!f.IsInitOnly) f.SetValue(pair.Value, Remap(f.GetValue(c), map));
			clone.name = source.name + "(Clone)";
			clone.transform.localPosition = position ?? source.transform.position;
			clone.transform.localRotation = rotation ?? source.transform.rotation;
			if (loaded) AwakeTree(clone);
			return (Object)map[original];
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<object, object> map)
		{
			var g = new GameObject(source.name) { tag = source.tag, active = source.active };
			map[source] = g;
			map[source.transform] = g.transform;
			if ((object)parent != null) { g.transform.parentT = parent; parent.children.Add(g.transform); }
			foreach (Component c in source.components)
				if (!(c is Transform))
				{
					var copy = (Component)Activator.CreateInstance(c.GetType(), true);
					g.Attach(copy);
					map[c] = copy;
				}
			foreach (Transform t in source.transform.children) CloneTree(t.go, g.transform, map);
			return g;
		}

		static object Remap(object value, Dictionary<object, object> map)
		{
			if (value is Object o) return map.TryGetValue(o, out object m) ? m : o;
			if (value is Array a)
			{
				var copy = (Array)a.Clone();
				if (typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
					for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
				return copy;
			}
			return value;
		}

		/// <summary>
		/// Every pair of overlapping enabled colliders on different objects gets OnTriggerEnter on
		/// both objects. No Rigidbody or trigger flag is needed, and nothing is sent while the pair
		/// stays in contact or when it separates. Unity needs a trigger collider and a Rigidbody in
		/// the pair, and it also sends OnTriggerStay and OnTriggerExit.
		/// </summary>
		static void Triggers()
		{
			Collider[] all = Colliders().ToArray();
			foreach (Collider c in all) c.Prepare();
			var now = new HashSet<(Collider, Collider)>();
			var entered = new List<(Collider, Collider)>();
			for (int i = 0; i < all.Length; i++)
				for (int j = i + 1; j < all.Length; j++)
				{
					if (all[i].go == all[j].go || !all[i].Overlaps(all[j])) continue;
					now.Add((all[i], all[j]));
					if (!touching.Contains((all[i], all[j]))) entered.Add((all[i], all[j]));
				}
			touching = now;
			foreach ((Collider a, Collider b) in entered)
			{
				a.go.SendMessage("OnTriggerEnter", b, false);
				b.go.SendMessage("OnTriggerEnter", a, false);
			}
		}

		internal static IEnumerable<Collider> Colliders()
		{
			return objects.Where(g => !g.destroyed && g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled && !c.destroyed);
		}
	}
}
