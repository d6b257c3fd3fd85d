// Stand-in for Unity's player loop, Time, Debug, coroutines and Invoke. One frame loop that the host
// (example/) and the tests drive: EngineLoop.Frames(n) or EngineLoop.Seconds(s). Time advances by a fixed
// step, so every run is repeatable. An exception thrown in a message or a coroutine is logged and the loop
// goes on, as in Unity. It holds no game knowledge.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator root;
		internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal float waitUntil;
		internal Coroutine waitFor;
		internal bool done;
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Time
	{
		internal static bool inFixed;
		internal static float frameDelta = 1f / 60f;
		public static float time;
		public static float fixedDeltaTime = 0.02f;
		public static float deltaTime { get { return inFixed ? fixedDeltaTime : frameDelta; } }
		/// <summary>
		/// Game time here, advanced by the fixed frame step; Unity's realtimeSinceStartup is
		/// wall-clock time since the player started.
		/// </summary>
		public static float realtimeSinceStartup { get { return time; } }
	}

	public static class Debug
	{
		public static void Log(object message) { EngineLoop.Write("Log", message); }
		public static void LogWarning(object message) { EngineLoop.Write("Warning", message); }
		public static void LogError(object message) { EngineLoop.Write("Error", message); }
		public static void LogException(Exception e) { EngineLoop.exceptions.Add(e); EngineLoop.Write("Exception", e); }
	}

	// The player loop of the stand-in: what Unity does each frame.
	public static class EngineLoop
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Component> components = new List<Component>();
		static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static List<Coroutine> coroutines = new List<Coroutine>();
		static List<KeyValuePair<float, Object>> toDestroy = new List<KeyValuePair<float, Object>>();
		static List<Invocation> invokes = new List<Invocation>();
		static float fixedTime;
		public static List<Exception> exceptions = new List<Exception>();
		public static List<string> log = new List<string>();
		public static bool quiet;
		public static int frameCount;

		class Invocation { public MonoBehaviour target; public string method; public float at; }

		// The frame step in seconds (Time.deltaTime outside FixedUpdate); the default is 1/60.
		public static float step { get { return Time.frameDelta; } set { Time.frameDelta = value; } }

		// An empty scene at time 0 with a fresh Random seed and nothing pressed, as a new start of the player.
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray()) go.DestroyNow();
			objects.Clear(); components.Clear(); behaviours.Clear(); coroutines.Clear(); toDestroy.Clear(); invokes.Clear(); exceptions.Clear(); log.Clear();
			Time.time = 0f; fixedTime = 0f; frameCount = 0; Time.inFixed = false;
			Time.fixedDeltaTime = 0.02f; Time.frameDelta = 1f / 60f;
			Random.InitState(0);
			Input.ResetInputAxes();
			Resources.loaded.Clear();
		}

		public static void Frames(int n) { for (int i = 0; i < n; i++) Frame(); }
		public static void Seconds(float s)
		{
			float end = Time.time + s;
			while (Time.time < end - 1e-4f) Frame();
		}

		public static void Frame()
		{
			frameCount++;
			Time.time += Time.frameDelta;
			StartNew();
			Time.inFixed = true;
			while (fixedTime + Time.fixedDeltaTime <= Time.time + 1e-5f) {
				fixedTime += Time.fixedDeltaTime;
				foreach (MonoBehaviour b in Behaviours()) Call(b, "FixedUpdate");
				Physics.Step(Time.fixedDeltaTime);
			}
			Time.inFixed = false;
			StartNew();
			foreach (MonoBehaviour b in Behaviours()) Call(b, "Update");
			foreach (Invocation inv in invokes.ToArray()) {
				if (inv.at > Time.time + 1e-5f) continue;
				invokes.Remove(inv);
				if (inv.target && inv.target.gameObject.activeInHierarchy) Call(inv.target, inv.method);
			}
			foreach (Coroutine c in coroutines.ToArray()) {
				if (!c.done && c.waitFor == null && c.waitUntil <= Time.time + 1e-5f) Run(c);
				else if (c.waitFor != null && c.waitFor.done) { c.waitFor = null; Run(c); }
			}
			foreach (MonoBehaviour b in Behaviours()) Call(b, "LateUpdate");
			foreach (KeyValuePair<float, Object> d in toDestroy.ToArray()) {
				if (d.Key > Time.time + 1e-5f) continue;
				toDestroy.Remove(d);
				if (!d.Value.destroyed) d.Value.DestroyNow();
			}
			coroutines.RemoveAll(c => c.done || !c.owner || !c.owner.gameObject.activeInHierarchy);
		}

		// What the physics engine would do: deliver a trigger or collision message (OnTriggerEnter, OnCollisionEnter, ...).
		public static void Send(GameObject target, string message, object argument)
		{
			foreach (Component c in target.components.ToArray()) {
				MonoBehaviour b = c as MonoBehaviour;
				// Disabled behaviours are skipped here; Unity also delivers trigger and collision
				// messages to disabled MonoBehaviours.
				if (b != null && b.enabled && !b.destroyed) Call(b, message, argument);
			}
		}

		// Unity's quit message to every behaviour (OnApplicationQuit).
		public static void Quit()
		{
			foreach (MonoBehaviour b in Behaviours()) Call(b, "OnApplicationQuit");
		}

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (MonoBehaviour b in behaviours) {
				if (b.enabled && !b.destroyed && b.awoken && b.gameObject.activeInHierarchy) list.Add(b);
			}
			return list;
		}

		static void StartNew()
		{
			foreach (MonoBehaviour b in Behaviours()) {
				if (b.started) continue;
				b.started = true;
				object r = Call(b, "Start");
				if (r is IEnumerator) Start(b, (IEnumerator)r);
			}
		}

		internal static void Register(Component c)
		{
			components.Add(c);
			if (c is MonoBehaviour) behaviours.Add((MonoBehaviour)c);
		}
		internal static void Unregister(Component c)
		{
			components.Remove(c);
			if (c is MonoBehaviour) behaviours.Remove((MonoBehaviour)c);
		}

		internal static void AwakeOne(MonoBehaviour b)
		{
			if (b.awoken) return;
			b.awoken = true;
			Call(b, "Awake");
		}

		internal static void AwakeTree(GameObject go)
		{
			if (!go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray()) {
				if (c is MonoBehaviour) AwakeOne((MonoBehaviour)c);
			}
			foreach (Transform t in go.transform.children.ToArray()) AwakeTree(t.gameObject);
		}

		// Deactivating an object stops the coroutines of its behaviours, as in Unity.
		internal static void Deactivated(GameObject go)
		{
			foreach (Coroutine c in coroutines) {
				if (c.owner && !c.owner.gameObject.activeInHierarchy) c.done = true;
			}
		}

		static Dictionary<Type, Dictionary<string, MethodInfo>> methods = new Dictionary<Type, Dictionary<string, MethodInfo>>();
		static MethodInfo Method(Type type, string name, int args)
		{
			Dictionary<string, MethodInfo> known;
			if (!methods.TryGetValue(type, out known)) methods[type] = known = new Dictionary<string, MethodInfo>();
			string key = args == 0 ? name : name + args;
			MethodInfo m;
			if (known.TryGetValue(key, out m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType) {
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (mi.Name == name && mi.GetParameters().Length == args) { m = mi; break; }
				}
			}
			known[key] = m;
			return m;
		}

		static object Call(MonoBehaviour b, string name, params object[] args)
		{
			MethodInfo m = Method(b.GetType(), name, args.Length);
			if (m == null && args.Length > 0) { m = Method(b.GetType(), name, 0); args = new object[0]; }
			if (m == null) return null;
			try {
				return m.Invoke(b, args);
			} catch (TargetInvocationException e) {
				Debug.LogException(e.InnerException);
			}
			return null;
		}

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine();
			c.owner = owner; c.root = routine;
			c.stack.Push(routine);
			coroutines.Add(c);
			Run(c);
			return c;
		}

		static void Run(Coroutine c)
		{
			while (!c.done) {
				if (!c.owner) { c.done = true; return; }
				IEnumerator top = c.stack.Peek();
				bool more;
				try {
					more = top.MoveNext();
				} catch (Exception e) {
					Debug.LogException(e);
					c.done = true;
					return;
				}
				if (!more) {
					c.stack.Pop();
					if (c.stack.Count == 0) c.done = true;
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator) { c.stack.Push((IEnumerator)y); continue; }
				if (y is Coroutine) {
					if (((Coroutine)y).done) continue;
					c.waitFor = (Coroutine)y;
					return;
				}
				c.waitUntil = y is WaitForSeconds ? Time.time + ((WaitForSeconds)y).seconds : Time.time + 1e-4f;
				return;
			}
		}

		internal static void Stop(MonoBehaviour owner, IEnumerator routine)
		{
			foreach (Coroutine c in coroutines) {
				if (c.owner == owner && c.root == routine) c.done = true;
			}
		}
		internal static void Stop(MonoBehaviour owner, Coroutine routine) { if (routine != null) routine.done = true; }
		internal static void StopAll(MonoBehaviour owner)
		{
			foreach (Coroutine c in coroutines) {
				if (c.owner == owner) c.done = true;
			}
		}

		internal static void Invoke(MonoBehaviour target, string method, float at)
		{
			Invocation inv = new Invocation();
			inv.target = target; inv.method = method; inv.at = at;
			invokes.Add(inv);
		}

		internal static void ScheduleDestroy(Object o, float at) { toDestroy.Add(new KeyValuePair<float, Object>(at, o)); }

		internal static void Write(string kind, object message)
		{
			string line = kind + ": " + message;
			log.Add(line);
			if (!quiet) Console.WriteLine(line);
		}
	}
}
