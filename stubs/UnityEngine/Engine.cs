// Stand-in for the Unity engine's player loop: life cycle messages found by name, coroutines,
// Invoke timers, scene loading and cloning. The host in player/ drives it one frame at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		class Routine { public MonoBehaviour owner; public IEnumerator it; public string name; public int kind, frame; public float wake; public bool done; }
		class Timer { public GameObject owner; public float time; public Action action; }

		internal static List<GameObject> objects = new List<GameObject>();
		static List<MonoBehaviour> startQueue = new List<MonoBehaviour>();
		static List<Routine> routines = new List<Routine>();
		static List<Timer> timers = new List<Timer>();
		static List<Action> posted = new List<Action>();
		static List<KeyValuePair<int, bool>> pendingLoads = new List<KeyValuePair<int, bool>>();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static bool building;

		/// <summary>The scenes by build index: name and the code that builds it.</summary>
		public static List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		public static List<string> errors = new List<string>();
		public static Action<string> Output = Console.WriteLine;
		public static bool quit;
		public static int frameCount;
		/// <summary>Runs after the scripts each frame (tweens).</summary>
		public static event Action OnFrame;
		/// <summary>Clears the stand-ins' static state when the engine is reset.</summary>
		public static event Action OnReset;

		/// <summary>
		/// Text forms of numbers use the invariant culture on every thread of the process, so a
		/// decimal point is always a dot; Unity leaves the device's culture in place.
		/// </summary>
		static Engine() { CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture; }

		public static void Log(string line) { Output(line); }
		internal static void Error(string message)
		{
			errors.Add(message);
			Console.Error.WriteLine("error: " + message);
		}

		public static IEnumerable<GameObject> Objects { get { return objects.ToArray(); } }
		public static void Post(Action action) { posted.Add(action); }
		internal static void Schedule(GameObject owner, float time, Action action)
		{
			timers.Add(new Timer { owner = owner, time = time, action = action });
		}

		internal static MethodInfo FindMethod(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo m;
			if(methods.TryGetValue(key, out m)) return m;
			for(Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
			methods[key] = m;
			return m;
		}

		/// <summary>Calls a message by name, as the engine does; false when there is no such method.</summary>
		internal static bool Call(MonoBehaviour mb, string name, object value, bool hasValue)
		{
			if(mb.destroyed) return false;
			MethodInfo m = FindMethod(mb.GetType(), name);
			if(m == null) return false;
			int count = m.GetParameters().Length;
			if(count == 1 && !hasValue) return false;
			Run(() =>
			{
				object result = m.Invoke(mb, count == 0 ? null : new object[] { value });
				if(result is IEnumerator routine) StartRoutine(mb, routine, null);
			});
			return true;
		}
		internal static bool Call(MonoBehaviour mb, string name) { return Call(mb, name, null, false); }

		static void Run(Action action)
		{
			try { action(); }
			catch(Exception e)
			{
				if(e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
				Error(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
			}
		}

		/// <summary>Sends Awake, OnEnable and OnDisable to the scripts whose activity changed.</summary>
		internal static void Refresh(GameObject go)
		{
			if(building) return;
			bool now = go.activeInHierarchy;
			if(now && !go.live) go.activeSince = Time.time;
			go.live = now;
			foreach(MonoBehaviour mb in go.comps.OfType<MonoBehaviour>().ToArray())
			{
				if(go.activeInHierarchy && !mb.enabledState)
				{
					if(!mb.awoken)
					{
						mb.awoken = true;
						Call(mb, "Awake");
						if(!go.activeInHierarchy || mb.enabledState) continue;
					}
					mb.enabledState = true;
					Call(mb, "OnEnable");
					if(!mb.started) startQueue.Add(mb);
				}
				else if(!go.activeInHierarchy && mb.enabledState)
				{
					mb.enabledState = false;
					Call(mb, "OnDisable");
					StopRoutines(mb, null);
				}
			}
			foreach(Transform child in go.tf.children.ToArray()) Refresh(child.gameObject);
		}

		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator it, string name)
		{
			if(!owner.gameObject.activeInHierarchy)
			{
				Error("Coroutine couldn't be started because " + owner.name + " is inactive");
				return null;
			}
			Routine r = new Routine { owner = owner, it = it, name = name };
			routines.Add(r);
			Step(r);
			return new Coroutine();
		}
		static void Step(Routine r)
		{
			bool more = false;
			Run(() => more = r.it.MoveNext());
			if(!more) { r.done = true; return; }
			object y = r.it.Current;
			r.frame = frameCount;
			// Any other yielded value, a nested IEnumerator or Coroutine included, only waits one
			// frame; Unity would resume after that coroutine has finished.
			r.kind = y is WaitForSeconds ? 1 : y is WaitForEndOfFrame ? 2 : 0;
			if(r.kind == 1) r.wake = Time.time + ((WaitForSeconds)y).seconds;
		}
		internal static void StopRoutines(MonoBehaviour owner, string name)
		{
			foreach(Routine r in routines)
				if(r.owner == (object)owner && (name == null || r.name == name)) r.done = true;
		}

		/// <summary>One frame of 1/30 s: starts, updates, coroutines, timers, tweens, end of frame, loads.</summary>
		public static void Frame()
		{
			frameCount++;
			Time.unscaledDeltaTime = 1f / 30f;
			Time.deltaTime = Time.unscaledDeltaTime * Time.timeScale;
			Time.time += Time.deltaTime;
			// The unscaled clock also moves by the fixed step, not by wall-clock time as Unity's
			// real-time clock does, so a frame that takes long still counts as 1/30 s.
			Time.realtime += Time.unscaledDeltaTime;
			Action[] now = posted.ToArray();
			posted.Clear();
			foreach(Action a in now) Run(a);
			RunStarts();
			foreach(GameObject go in objects.ToArray())
				foreach(MonoBehaviour mb in go.comps.OfType<MonoBehaviour>().ToArray())
					if(mb.enabledState && mb.started) Call(mb, "Update");
			foreach(Routine r in routines.ToArray())
				if(!r.done && ((r.kind == 0 && r.frame < frameCount) || (r.kind == 1 && Time.time >= r.wake))) Step(r);
			foreach(Timer t in timers.ToArray())
				if(Time.time >= t.time)
				{
					timers.Remove(t);
					if(!t.owner.destroyed) Run(t.action);
				}
			if(OnFrame != null) OnFrame();
			foreach(Routine r in routines.Where(x => !x.done && x.kind == 2).ToArray()) Step(r);
			routines.RemoveAll(r => r.done);
			Input.EndFrame();
			while(pendingLoads.Count > 0)
			{
				KeyValuePair<int, bool> load = pendingLoads[0];
				pendingLoads.RemoveAt(0);
				LoadNow(load.Key, load.Value);
			}
		}
		internal static void RunStarts()
		{
			while(startQueue.Count > 0)
			{
				MonoBehaviour[] queue = startQueue.ToArray();
				startQueue.Clear();
				foreach(MonoBehaviour mb in queue)
					if(!mb.started && mb.enabledState && !mb.destroyed)
					{
						mb.started = true;
						Call(mb, "Start");
					}
			}
		}

		internal static int SceneIndex(string name)
		{
			int index = scenes.FindIndex(s => s.Key == name);
			if(index < 0) Error("scene " + name + " is not in the build");
			return index;
		}
		internal static void QueueLoad(int index, bool additive)
		{
			// An index outside the build is dropped with no error, where Unity reports a failed
			// load.
			if(index >= 0 && index < scenes.Count) pendingLoads.Add(new KeyValuePair<int, bool>(index, additive));
		}

		/// <summary>Loads a scene at once: what was not kept goes, the scene is built and woken.</summary>
		public static void LoadNow(int index, bool additive)
		{
			if(!additive)
			{
				foreach(GameObject go in objects.ToArray())
					if(go.tf.parent == null && !go.keep) Destroy(go);
				Application.loadedLevel = index;
				Application.loadedLevelName = scenes[index].Key;
				Log("scene: " + scenes[index].Key);
			}
			HashSet<GameObject> survivors = new HashSet<GameObject>(objects);
			building = true;
			try { scenes[index].Value(); }
			finally { building = false; }
			foreach(GameObject go in objects.ToArray())
				if(!survivors.Contains(go) && go.tf.parent == null) Refresh(go);
			if(additive) return;
			foreach(GameObject go in survivors)
				foreach(MonoBehaviour mb in go.comps.OfType<MonoBehaviour>().ToArray())
					if(mb.enabledState) Call(mb, "OnLevelWasLoaded", index, true);
		}

		internal static void Destroy(GameObject go)
		{
			if(go == null || go.destroyed) return;
			go.destroyed = true;
			Refresh(go);
			if(go.tf.parentTf != null) go.tf.parentTf.children.Remove(go.tf);
			Forget(go);
		}
		static void Forget(GameObject go)
		{
			go.destroyed = true;
			foreach(Component c in go.comps) c.destroyed = true;
			objects.Remove(go);
			foreach(Transform child in go.tf.children) Forget(child.gameObject);
		}

		/// <summary>Instantiate: copies the hierarchy, its serialized fields and its inner references.</summary>
		internal static Object Clone(Object original)
		{
			GameObject src = original is Component ? ((Component)original).gameObject : (GameObject)original;
			Dictionary<object, object> map = new Dictionary<object, object>();
			GameObject copy = CloneTree(src, map);
			copy.name = src.name + "(Clone)";
			// Fields are copied by reference unless they point into the copied tree or are arrays
			// of Objects, so a List, an int array or a plain class field is shared between
			// original and clone, where Unity gives the clone its own copy of each serialized
			// list, array and class.
			foreach(KeyValuePair<object, object> pair in map.ToArray())
				if(pair.Key is Component && !(pair.Key is Transform))
					for(Type t = pair.Key.GetType(); t != typeof(Component); t = t.BaseType)
						foreach(FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
							if((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsInitOnly)
								f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
			Refresh(copy);
			return original is Component ? (Object)map[original] : copy;
		}
		static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
		{
			GameObject copy = new GameObject(src.name) { tag = src.tag, active = src.active };
			Transform tf = copy.tf;
			tf.localPosition = src.tf.localPosition;
			tf.localEulerAngles = src.tf.localEulerAngles;
			tf.localScale = src.tf.localScale;
			map[src] = copy;
			map[src.tf] = tf;
			foreach(Component c in src.comps)
				if(!(c is Transform))
				{
					Component cc = (Component)Activator.CreateInstance(c.GetType());
					copy.Attach(cc);
					map[c] = cc;
				}
			foreach(Transform child in src.tf.children)
			{
				GameObject cg = CloneTree(child.gameObject, map);
				cg.tf.parentTf = tf;
				tf.children.Add(cg.tf);
			}
			return copy;
		}
		static object Remap(object value, Dictionary<object, object> map)
		{
			object mapped;
			if(value != null && map.TryGetValue(value, out mapped)) return mapped;
			Array array = value as Array;
			if(array == null || !typeof(Object).IsAssignableFrom(array.GetType().GetElementType())) return value;
			Array copy = (Array)array.Clone();
			for(int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
			return copy;
		}

		/// <summary>Drops every object and all timing state, for a fresh start in the same process.</summary>
		public static void Reset()
		{
			foreach(GameObject go in objects.ToArray()) Forget(go);
			objects.Clear();
			startQueue.Clear();
			routines.Clear();
			timers.Clear();
			posted.Clear();
			pendingLoads.Clear();
			errors.Clear();
			quit = false;
			frameCount = 0;
			Time.time = Time.realtime = 0f;
			Time.timeScale = 1f;
			Input.EndFrame();
			// Random numbers restart from a fixed seed on each reset, so runs repeat; Unity seeds
			// its generator differently on each launch.
			Random.rng = new System.Random(1);
			if(OnReset != null) OnReset();
		}
	}
}
