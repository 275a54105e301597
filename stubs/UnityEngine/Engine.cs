// The host's part, not a Unity type: runs frames over the scene (Awake, Start, Update, Invoke
// timers, coroutines, Destroy at the end of the frame), registers resources and resets the world.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine {
	public static class Engine {
		internal class Timer { public MonoBehaviour owner; public string method; public double at; public float rate; }

		internal static List<GameObject> scene = new List<GameObject>();
		internal static List<Object> pendingDestroy = new List<Object>();
		internal static List<Timer> timers = new List<Timer>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static Dictionary<string, Object> resources = new Dictionary<string, Object>();
		internal static bool building;
		internal static double now;
		internal static int frame;
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>Called with the level's name when a script calls Application.LoadLevel.</summary>
		public static Action<string> LevelLoaded;

		public static void Reset() {
			foreach (GameObject go in scene.ToArray()) Object.DestroyImmediate(go);
			scene.Clear(); pendingDestroy.Clear(); timers.Clear(); coroutines.Clear(); resources.Clear();
			now = 0; frame = 0; Time.deltaTime = 0; building = false; LevelLoaded = null;
			Screen.width = 1920; Screen.height = 1080;
			Application.loadedLevelName = null;
			GameServer.Requests.Clear();
		}

		/// <summary>Makes objects as assets (prefabs, or a scene to Load): they stay out of the frame loop.</summary>
		public static T Build<T>(Func<T> build) {
			building = true;
			try { return build(); } finally { building = false; }
		}

		public static void Register(string path, Object asset) { resources[path] = asset; }

		/// <summary>Puts a built tree into the scene, as loading a level does; Awake runs.</summary>
		public static void Load(GameObject root) {
			Place(root);
			Awaken(root);
		}

		static void Place(GameObject go) {
			if (!go.inScene) { go.inScene = true; scene.Add(go); }
			foreach (Transform child in go.transform.children) Place(child.gameObject);
		}

		public static void Run(float seconds, float dt = 1f / 60) {
			for (double end = now + seconds - 1e-6; now < end;) Step(dt);
		}

		public static void Step(float dt = 1f / 60) {
			DestroyPending();
			frame++;
			now += dt;
			Time.deltaTime = dt;
			var live = new List<Behaviour>();
			foreach (GameObject go in scene.ToArray()) {
				foreach (Component c in go.components) {
					if (c is Behaviour b) live.Add(b);
				}
			}
			foreach (Behaviour b in live) {
				if (!b.started && b.isLive) { b.started = true; Call(b, "Start"); }
			}
			foreach (Behaviour b in live) {
				if (b.started && b.isLive) Call(b, "Update");
			}
			foreach (Timer t in timers.ToArray()) {
				if (!timers.Contains(t)) continue;
				if (!t.owner) { timers.Remove(t); continue; }
				if (now + 1e-6 < t.at) continue;
				if (t.rate > 0) t.at += t.rate; else timers.Remove(t);
				Call(t.owner, t.method);
			}
			foreach (Coroutine c in coroutines.ToArray()) {
				if (!(c.wait is WaitForEndOfFrame) && c.frame < frame && !(c.wait is WWW w && !w.isDone)) Advance(c);
			}
			foreach (Coroutine c in coroutines.ToArray()) {
				if (c.wait is WaitForEndOfFrame) Advance(c);
			}
			DestroyPending();
		}

		/// <summary>What was destroyed in a frame, or between frames by the host, or by an OnDestroy
		/// on the way, is gone before the next.</summary>
		static void DestroyPending() {
			while (pendingDestroy.Count > 0) {
				Object o = pendingDestroy[0];
				pendingDestroy.RemoveAt(0);
				Object.DestroyImmediate(o);
			}
		}

		internal static void Advance(Coroutine c) {
			if (!c.owner || !c.owner.gameObject.activeInHierarchy || !c.routine.MoveNext()) {
				coroutines.Remove(c);
				return;
			}
			c.wait = c.routine.Current;
			c.frame = frame;
		}

		internal static void Awaken(GameObject go) {
			if (!go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray()) {
				if (!c.awoken && !c.destroyed) { c.awoken = true; Call(c, "Awake"); }
			}
			foreach (Transform child in go.transform.children.ToArray()) Awaken(child.gameObject);
		}

		internal static IEnumerable<T> All<T>() where T : Component {
			foreach (GameObject go in scene) {
				foreach (Component c in go.components) {
					if (c is T t) yield return t;
				}
			}
		}

		/// <summary>Finds a method by name, private ones and those of base classes too.</summary>
		internal static MethodInfo Find(Type type, string name) {
			if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType) {
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (m.Name == name && m.GetParameters().Length <= 1) { found = m; break; }
				}
			}
			return methods[(type, name)] = found;
		}

		internal static void Call(Component c, string name) {
			MethodInfo m = Find(c.GetType(), name);
			if (m != null && m.GetParameters().Length == 0) Invoke(c, m, null);
		}

		internal static void Invoke(object target, MethodInfo m, object[] args) {
			try {
				m.Invoke(target, args);
			} catch (TargetInvocationException e) {
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}
	}
}
