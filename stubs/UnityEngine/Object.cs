// Stand-in for the Unity engine's object model (Object, GameObject, Component, Transform,
// MonoBehaviour): only the members the game's scripts call, doing the work the engine does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		public virtual string name { get; set; }

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool an = !a, bn = !b;
			if(an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static Object Instantiate(Object original) { return Engine.Clone(original); }
		/// <summary>
		/// Only a GameObject reaches Engine.Destroy: a Component turns into null through the cast,
		/// whereas Unity's Destroy removes the given component from its object.
		/// </summary>
		public static void Destroy(Object obj) { Engine.Destroy(obj as GameObject); }
		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj is Component c ? c.gameObject : obj as GameObject;
			while(go.transform.parent != null) go = go.transform.parent.gameObject;
			go.keep = true;
		}
		public static T FindObjectOfType<T>() where T : Object { return FindObjectOfType(typeof(T)) as T; }
		public static Object FindObjectOfType(Type type)
		{
			foreach(GameObject go in Engine.Objects)
				if(go.activeInHierarchy)
					foreach(Component c in go.comps)
						if(type.IsInstanceOfType(c)) return c;
			return null;
		}
	}

	public class GameObject : Object
	{
		internal Transform tf;
		internal List<Component> comps = new List<Component>();
		internal bool active = true, keep, live;
		internal float activeSince;
		string nm;
		/// <summary>
		/// Any string is accepted as a tag here; Unity throws when a tag not defined in the project
		/// is assigned.
		/// </summary>
		public string tag = "Untagged";

		public GameObject(string name) : this(name, true) {}
		internal GameObject(string name, bool inScene)
		{
			nm = name;
			tf = new Transform();
			Attach(tf);
			if(inScene) Engine.objects.Add(this);
		}
		public override string name { get { return nm; } set { nm = value; } }
		public Transform transform { get { return tf; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy
		{
			get { return active && !destroyed && (tf.parent == null || tf.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			active = value;
			Engine.Refresh(this);
		}

		internal void Attach(Component c)
		{
			c.go = this;
			comps.Add(c);
		}
		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			Attach(c);
			Engine.Refresh(this);
			return c;
		}
		public T GetComponent<T>() where T : class { return comps.OfType<T>().FirstOrDefault(); }
		public T GetComponentInChildren<T>() where T : class { return GetComponentsInChildren<T>().FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>() where T : class
		{
			List<T> found = new List<T>();
			Collect(tf, found);
			return found.ToArray();
		}
		static void Collect<T>(Transform t, List<T> found) where T : class
		{
			if(!t.gameObject.activeInHierarchy) return;
			found.AddRange(t.gameObject.comps.OfType<T>());
			foreach(Transform child in t.children) Collect(child, found);
		}

		public static GameObject Find(string name)
		{
			return Engine.Objects.FirstOrDefault(go => go.name == name && go.activeInHierarchy);
		}

		public void SendMessage(string method) { SendMessage(method, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string method, SendMessageOptions options) { SendMessage(method, null, options); }
		public void SendMessage(string method, object value) { SendMessage(method, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string method, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach(MonoBehaviour mb in comps.OfType<MonoBehaviour>().ToArray())
				received |= Engine.Call(mb, method, value, true);
			if(!received && options == SendMessageOptions.RequireReceiver)
				Engine.Error("SendMessage " + method + " has no receiver on " + name);
		}
	}

	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.tf; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public override string name { get { return go.name; } set { go.name = value; } }

		public T GetComponent<T>() where T : class { return go.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : class { return go.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() where T : class { return go.GetComponentsInChildren<T>(); }
		public void SendMessage(string method, SendMessageOptions options) { go.SendMessage(method, null, options); }
		public void SendMessage(string method, object value, SendMessageOptions options) { go.SendMessage(method, value, options); }
	}

	public class Transform : Component
	{
		internal Transform parentTf;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localEulerAngles;
		public Vector3 localScale = Vector3.one;

		/// <summary>
		/// The world position only adds up the parents' local positions, ignoring their rotation
		/// and scale, which Unity applies; the setter inverts the same sum.
		/// </summary>
		public Vector3 position
		{
			get { return parentTf == null ? localPosition : parentTf.position + localPosition; }
			set { localPosition = parentTf == null ? value : value - parentTf.position; }
		}
		/// <summary>
		/// Returns and sets the local angles, while Unity's eulerAngles is the world rotation,
		/// including every parent's turn.
		/// </summary>
		public Vector3 eulerAngles { get { return localEulerAngles; } set { localEulerAngles = value; } }

		public Transform parent
		{
			get { return parentTf; }
			set
			{
				Vector3 world = position;
				if(parentTf != null) parentTf.children.Remove(this);
				parentTf = value;
				if(value != null) value.children.Add(this);
				position = world;
				Engine.Refresh(gameObject);
			}
		}

		public Transform Find(string path)
		{
			Transform t = this;
			foreach(string part in path.Split('/'))
			{
				t = t.children.FirstOrDefault(c => c.name == part);
				if(t == null) return null;
			}
			return t;
		}
		public Transform FindChild(string path) { return Find(path); }
		/// <summary>Moves along the object's own axes: only the turn about y, the one the scripts use.</summary>
		public void Translate(Vector3 v)
		{
			double y = 0;
			for(Transform t = this; t != null; t = t.parentTf) y += t.localEulerAngles.y * Math.PI / 180;
			float cos = (float)Math.Cos(y), sin = (float)Math.Sin(y);
			localPosition += new Vector3(v.x * cos + v.z * sin, v.y, v.z * cos - v.x * sin);
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken, enabledState, started;

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartRoutine(this, routine, null); }
		public Coroutine StartCoroutine(string method) { return StartCoroutine(method, null); }
		public Coroutine StartCoroutine(string method, object value)
		{
			MethodInfo m = Engine.FindMethod(GetType(), method);
			if(m == null) { Engine.Error("coroutine " + method + " not found on " + GetType().Name); return null; }
			object[] args = m.GetParameters().Length == 0 ? null : new object[] { value };
			return Engine.StartRoutine(this, (IEnumerator)m.Invoke(this, args), method);
		}
		public void StopCoroutine(string method) { Engine.StopRoutines(this, method); }
		public void Invoke(string method, float delay)
		{
			Engine.Schedule(gameObject, Time.time + delay, () => Engine.Call(this, method, null, false));
		}
	}

	public class Coroutine {}
}
