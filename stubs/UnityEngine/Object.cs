// Stand-in for the Unity engine (UnityEngine): objects, game objects, components and the transform
// hierarchy, with Unity's behaviour where the scripts depend on it.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName = "";
		public virtual string name { get { return objectName; } set { objectName = value; } }
		internal virtual bool dead { get { return destroyed; } }

		public static bool operator ==(Object a, Object b)
		{
			bool an = (object)a == null || a.dead, bn = (object)b == null || b.dead;
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static Object Instantiate(Object original) { return Engine.Clone(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Engine.Clone(original, position, rotation); }
		public static void Destroy(Object o) { if (o != null) Engine.destroyQueue.Add(o); }
		// There is one scene, so nothing is unloaded.
		public static void DontDestroyOnLoad(Object o) { }
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool active = true;
		public string tag = "Untagged";
		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			Engine.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && ((object)transform.parentT == null || transform.parentT.go.activeInHierarchy); } }
		/// <summary>
		/// Making the object active only runs Awake on behaviours in the tree that have not yet
		/// been awoken. No OnEnable or OnDisable message is sent, unlike Unity.
		/// </summary>
		public void SetActive(bool value)
		{
			active = value;
			if (value && Engine.loaded) Engine.AwakeTree(this);
		}

		public Collider collider { get { return GetComponent<Collider>(); } }

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components) if (c is T t && !c.destroyed) return t;
			return null;
		}
		public T AddComponent<T>() where T : Component
		{
			T c = (T)Activator.CreateInstance(typeof(T), true);
			Attach(c);
			if (Engine.loaded && activeInHierarchy && c is MonoBehaviour m) Engine.Awake(m);
			return c;
		}
		internal void Attach(Component c) { c.go = this; components.Add(c); }

		public void SendMessage(string method) { SendMessage(method, null, true); }
		public void SendMessage(string method, object value) { SendMessage(method, value, true); }
		internal void SendMessage(string method, object value, bool requireReceiver)
		{
			bool received = false;
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour m && Engine.Call(m, method, value)) received = true;
			if (!received && requireReceiver) Debug.LogError("SendMessage " + method + " has no receiver! (" + name + ")");
		}

		/// <summary>
		/// The whole name must match a single object. A "Parent/Child" path finds nothing here,
		/// while Unity's Find follows such paths through the hierarchy.
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject g in Engine.objects)
				if (!g.destroyed && g.name == name && g.activeInHierarchy) return g;
			return null;
		}
	}

	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return (object)go == null ? GetType().Name : go.name; } set { go.name = value; } }
		internal override bool dead { get { return destroyed || (object)go == null || go.destroyed; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
		public Collider collider { get { return go.collider; } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal int frame;
		internal double due;
		internal bool done;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
		public void Invoke(string method, float delay) { Engine.invokes.Add(new Engine.Invocation { owner = this, method = method, due = Engine.time + delay }); }
		public static void print(object message) { Debug.Log(message); }
	}

	public class Transform : Component
	{
		internal Transform parentT;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get { return parentT; }
			set
			{
				Vector3 p = position, s = lossyScale;
				Quaternion r = rotation;
				if ((object)parentT != null) parentT.children.Remove(this);
				parentT = value;
				if ((object)value != null) value.children.Add(this);
				position = p;
				rotation = r;
				localScale = (object)value == null ? s : Divide(s, value.lossyScale);
			}
		}
		public Vector3 position
		{
			get { return (object)parentT == null ? localPosition : parentT.TransformPoint(localPosition); }
			set
			{
				if ((object)parentT == null) { localPosition = value; return; }
				localPosition = Divide(Quaternion.Inverse(parentT.rotation) * (value - parentT.position), parentT.lossyScale);
			}
		}
		public Quaternion rotation
		{
			get { return (object)parentT == null ? localRotation : parentT.rotation * localRotation; }
			set { localRotation = (object)parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		}
		public Vector3 lossyScale { get { return (object)parentT == null ? localScale : Vector3.Scale(parentT.lossyScale, localScale); } }
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
		public void Translate(Vector3 v) { position += rotation * v; }
		public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers); }
		public void LookAt(Vector3 point)
		{
			Vector3 d = point - position;
			if (d.sqrMagnitude > 1e-12f) rotation = Quaternion.LookRotation(d);
		}

		static Vector3 Divide(Vector3 a, Vector3 s)
		{
			return new Vector3(s.x == 0 ? a.x : a.x / s.x, s.y == 0 ? a.y : a.y / s.y, s.z == 0 ? a.z : a.z / s.z);
		}
	}
}
