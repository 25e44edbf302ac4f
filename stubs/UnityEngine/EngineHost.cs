// Stand-in for the engine's player loop (UnityEngine.dll): EngineHost is the API the player and the tests
// drive; Engine runs scene loads, Awake/OnEnable/Start, the per-frame messages (FixedUpdate at a fixed
// 0.02 s step, Update, coroutines, Invoke, LateUpdate, OnGUI), deferred Destroy and asynchronous scene loads.
// Messages are found by name through reflection on the most derived type, private ones included.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		public static string PrefsFolder;
		public static bool Network;
		public static string WwwHost;
		public static Action<string> Output = s => Console.WriteLine(s);

		public static void RegisterScene(string name, Action build) => Engine.s_Scenes[name] = build;
		public static void RegisterPrefab(string path, Func<GameObject> build) { Engine.s_PrefabBuilders[path] = build; Engine.s_Prefabs.Remove(path); }
		public static void RegisterSprites(string path, string[] names) => Resources.s_SpriteNames[path.TrimEnd('/')] = names;
		public static void LoadScene(string name) => Engine.LoadScene(name);
		public static void Reset() => Engine.Reset();
		/// <summary>
		/// deltaTime is fixed at 1/targetFrameRate, or 1/30 when none is set, instead of being
		/// measured as in Unity. Thirty calls at the default therefore always advance time by
		/// exactly one second.
		/// </summary>
		public static void Frame() => Engine.Frame(1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 30));
		public static void SetMouse(Vector3 screenPos, bool down) => Input.SetMouse(screenPos, down);
		public static void SetKey(KeyCode key, bool down) => Input.SetKey(key, down);
		public static void Pause(bool paused) => Engine.Busy(() =>
		{
			foreach (var c in Engine.s_Awoken.ToArray())
				if (!c.m_Dead && c.m_GameObject.activeInHierarchy) Engine.Send(c, "OnApplicationPause", paused);
		});
		public static void Quit() => Engine.Busy(() =>
		{
			foreach (var c in Engine.s_Awoken.ToArray()) if (!c.m_Dead) Engine.Send(c, "OnApplicationQuit");
		});
		public static bool QuitRequested => Application.s_QuitRequested;
		public static IEnumerable<GameObject> Roots => Engine.s_Roots.ToArray();
	}

	public sealed class WaitForSeconds
	{
		internal readonly float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour m_Owner;
		internal IEnumerator m_Routine;
		internal string m_Name;
		internal object m_Wait;
		internal double m_Until;
		internal int m_Frame;
		internal bool m_Done;
	}

	// A scene load finishes at the end of a frame: progress stays at 0.9 while allowSceneActivation is false.
	public class AsyncOperation
	{
		internal string m_Scene;
		internal float m_Progress;
		internal bool m_Done;
		public bool allowSceneActivation { get; set; } = true;
		public float progress => m_Progress;
	}

	static class Engine
	{
		internal static readonly List<GameObject> s_Roots = new List<GameObject>(), s_BuildCreated = new List<GameObject>();
		internal static readonly List<Component> s_Awoken = new List<Component>(), s_StartQueue = new List<Component>();
		internal static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		internal static readonly List<Invocation> s_Invokes = new List<Invocation>();
		internal static readonly List<Object> s_DestroyQueue = new List<Object>();
		internal static readonly List<AsyncOperation> s_Loads = new List<AsyncOperation>();
		internal static readonly Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();
		internal static readonly Dictionary<string, Func<GameObject>> s_PrefabBuilders = new Dictionary<string, Func<GameObject>>();
		internal static readonly Dictionary<string, GameObject> s_Prefabs = new Dictionary<string, GameObject>();
		static readonly Dictionary<(Type, string, int), MethodInfo> s_Methods = new Dictionary<(Type, string, int), MethodInfo>();
		internal static int s_BuildDepth, s_AssetDepth, s_Busy;
		internal static bool s_InFrame, s_InFixed;
		static string s_PendingLoad;
		static double s_FixedTime;

		internal class Invocation { public MonoBehaviour owner; public string method; public double time; public int frame; }

		internal static bool RemoveRef<T>(List<T> list, T item) where T : class
		{
			int i = list.FindIndex(x => ReferenceEquals(x, item));
			if (i >= 0) list.RemoveAt(i);
			return i >= 0;
		}

		internal static void Created(GameObject go)
		{
			if (go.m_Asset) return;
			s_Roots.Add(go);
			if (s_BuildDepth > 0) s_BuildCreated.Add(go);
		}

		// Scene objects depth-first in root order; DontDestroyOnLoad roots included, prefab assets not.
		internal static List<GameObject> SceneObjects(bool includeInactive)
		{
			var list = new List<GameObject>();
			foreach (var r in s_Roots) Walk(r, includeInactive, list);
			return list;
		}
		static void Walk(GameObject go, bool includeInactive, List<GameObject> list)
		{
			if (go.m_Dead || (!includeInactive && !go.m_ActiveSelf)) return;
			list.Add(go);
			foreach (var c in go.m_Transform.m_Children) Walk(c.m_GameObject, includeInactive, list);
		}

		internal static MethodInfo FindMethod(Type type, string name, int argc)
		{
			var key = (type, name, argc);
			if (s_Methods.TryGetValue(key, out var m)) return m;
			for (var t = type; t != null && m == null; t = t.BaseType)
				foreach (var mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (mi.Name == name && !mi.IsGenericMethodDefinition && mi.GetParameters().Length == argc) { m = mi; break; }
			return s_Methods[key] = m;
		}

		internal static void Send(Component c, string name, params object[] args)
		{
			var m = FindMethod(c.GetType(), name, args.Length);
			if (m == null) return;
			try
			{
				if (m.Invoke(c, args) is IEnumerator e && c is MonoBehaviour mb) StartCoroutine(mb, e, null);
			}
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
		}

		internal static void AwakeComponent(Component c)
		{
			if (c.m_Awoken || c.m_Dead || c.m_GameObject.m_Asset || s_BuildDepth > 0) return;
			c.m_Awoken = true;
			Send(c, "Awake");
			if (!(c is Behaviour b)) return;
			Enable(b);
			s_Awoken.Add(c);
			s_StartQueue.Add(c);
		}

		internal static void Enable(Behaviour b)
		{
			if (b.m_EnableSent || !b.m_Awoken || b.m_Dead || !b.enabled || !b.m_GameObject.activeInHierarchy) return;
			b.m_EnableSent = true;
			Send(b, "OnEnable");
		}

		internal static void Disable(Behaviour b)
		{
			if (!b.m_EnableSent) return;
			b.m_EnableSent = false;
			Send(b, "OnDisable");
		}

		internal static void ActiveChanged(GameObject go, bool was)
		{
			bool now = go.activeInHierarchy;
			if (was == now || go.m_Asset || s_BuildDepth > 0) return;
			if (now) Activate(go); else Deactivate(go);
		}

		// Awake (first time) or OnEnable per component, then the children; stops if an Awake deactivates the object.
		static void Activate(GameObject go)
		{
			foreach (var c in go.m_Components.ToArray())
			{
				if (!go.activeInHierarchy) return;
				if (!c.m_Awoken) AwakeComponent(c); else if (c is Behaviour b) Enable(b);
			}
			foreach (var t in go.m_Transform.m_Children.ToArray())
				if (t.m_GameObject.activeInHierarchy) Activate(t.m_GameObject);
		}

		// Deactivation stops the object's coroutines (disabling a component does not).
		static void Deactivate(GameObject go)
		{
			foreach (var c in go.m_Components.ToArray())
			{
				if (c is Behaviour b) Disable(b);
				if (c is MonoBehaviour mb) StopCoroutines(co => ReferenceEquals(co.m_Owner, mb));
			}
			foreach (var t in go.m_Transform.m_Children.ToArray())
				if (t.m_GameObject.m_ActiveSelf) Deactivate(t.m_GameObject);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string name)
		{
			if (routine == null) return null;
			if (mb.m_Dead || !mb.m_GameObject.activeInHierarchy || mb.m_GameObject.m_Asset)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
				return null;
			}
			var co = new Coroutine { m_Owner = mb, m_Routine = routine, m_Name = name };
			s_Coroutines.Add(co);
			Step(co);
			return co;
		}

		// Runs the routine to its next yield; an exception ends only this coroutine.
		static void Step(Coroutine co)
		{
			object y;
			try
			{
				if (!co.m_Routine.MoveNext()) { co.m_Done = true; return; }
				y = co.m_Routine.Current;
			}
			catch (Exception e) { co.m_Done = true; Debug.LogException(e); return; }
			if (co.m_Done) return;
			co.m_Frame = Time.frameCount;
			if (y is IEnumerator nested) y = StartCoroutine(co.m_Owner, nested, null);
			co.m_Wait = y;
			if (y is WaitForSeconds w) co.m_Until = Time.s_Time + w.m_Seconds;
		}

		// Every wait lasts at least until the next frame.
		static bool Ready(Coroutine co)
		{
			if (co.m_Frame >= Time.frameCount) return false;
			switch (co.m_Wait)
			{
				case WaitForSeconds _: return Time.s_Time >= co.m_Until - 1E-6;
				case Coroutine c: return c.m_Done;
				case AsyncOperation a: return a.m_Done;
				case WWW w: return w.m_Done;
				default: return true;
			}
		}

		internal static void StopCoroutines(Predicate<Coroutine> match)
		{
			foreach (var co in s_Coroutines) if (!co.m_Done && match(co)) co.m_Done = true;
		}

		internal static void Destroy(Object o)
		{
			if (Object.IsNull(o)) return;
			if (o is Transform) { Debug.LogError("Can't destroy Transform component of '" + o.name + "'."); return; }
			if ((o as GameObject ?? (o as Component)?.m_GameObject)?.m_Asset == true) { Debug.LogError("Destroying assets is not permitted to avoid data loss."); return; }
			if (!s_DestroyQueue.Exists(x => ReferenceEquals(x, o))) s_DestroyQueue.Add(o);
		}

		internal static void DestroyNow(Object o)
		{
			if (o.m_Dead) return;
			if (o is GameObject go) DestroyTree(go);
			else if (o is Component c) { DestroyComponent(c); RemoveRef(c.m_GameObject.m_Components, c); }
			else o.m_Dead = true;
		}

		static void DestroyComponent(Component c)
		{
			if (c is Behaviour b) Disable(b);
			if (c is MonoBehaviour mb) StopCoroutines(co => ReferenceEquals(co.m_Owner, mb));
			if (c.m_Awoken) Send(c, "OnDestroy");
			c.m_Dead = true;
		}

		static void DestroyTree(GameObject go)
		{
			var all = new List<GameObject>();
			Walk(go, true, all);
			foreach (var g in all)
				foreach (var c in g.m_Components.ToArray())
				{
					if (c is Behaviour b) Disable(b);
					if (c is MonoBehaviour mb) StopCoroutines(co => ReferenceEquals(co.m_Owner, mb));
				}
			foreach (var g in all) foreach (var c in g.m_Components.ToArray()) if (c.m_Awoken && !c.m_Dead) Send(c, "OnDestroy");
			var t = go.m_Transform;
			if (t.m_Parent != null) RemoveRef(t.m_Parent.m_Children, t); else RemoveRef(s_Roots, go);
			foreach (var g in all) { foreach (var c in g.m_Components) c.m_Dead = true; g.m_Dead = true; }
		}

		internal static GameObject Prefab(string path)
		{
			if (s_Prefabs.TryGetValue(path, out var p) && !p.m_Dead) return p;
			if (!s_PrefabBuilders.TryGetValue(path, out var build)) return null;
			s_AssetDepth++;
			try { p = build(); } finally { s_AssetDepth--; }
			return s_Prefabs[path] = p;
		}

		// PlayerPrefs changes made meanwhile are written once at the end.
		internal static void Busy(Action a)
		{
			// Each frame, scene load, pause and quit flushes PlayerPrefs when the outermost Busy
			// ends. Unity writes PlayerPrefs to disk on PlayerPrefs.Save and when the application
			// quits, not after every frame.
			s_Busy++;
			try { a(); } finally { if (--s_Busy == 0) PlayerPrefs.Flush(); }
		}

		internal static void RequestLoad(string name) { if (s_InFrame) s_PendingLoad = name; else LoadScene(name); }

		internal static void LoadScene(string name)
		{
			if (!s_Scenes.TryGetValue(name, out var build)) throw new ArgumentException("Scene '" + name + "' is not registered");
			Busy(() => Load(build));
		}

		// Destroys the old scene's objects (not DontDestroyOnLoad ones), builds the new one, then runs Awake
		// and OnEnable in creation order for the active objects.
		static void Load(Action build)
		{
			foreach (var go in s_Roots.ToArray()) if (!go.m_DontDestroy) DestroyNow(go);
			GameObject[] created;
			s_BuildDepth++;
			try { build(); }
			finally { s_BuildDepth--; created = s_BuildCreated.ToArray(); s_BuildCreated.Clear(); }
			foreach (var go in created)
				foreach (var c in go.m_Components.ToArray())
				{
					if (go.m_Dead || !go.activeInHierarchy) break;
					AwakeComponent(c);
				}
		}

		static void RunStarts()
		{
			for (bool any = true; any;)
			{
				any = false;
				foreach (var c in s_StartQueue.ToArray())
				{
					if (!c.m_Dead && (!((Behaviour)c).enabled || !c.m_GameObject.activeInHierarchy)) continue;
					RemoveRef(s_StartQueue, c);
					if (c.m_Dead) continue;
					c.m_Started = any = true;
					Send(c, "Start");
				}
			}
		}

		static void Broadcast(string message)
		{
			foreach (var c in s_Awoken.ToArray())
				if (c.m_Started && !c.m_Dead && FindMethod(c.GetType(), message, 0) != null && ((Behaviour)c).enabled && c.m_GameObject.activeInHierarchy)
					Send(c, message);
		}

		internal static void Frame(float deltaTime)
		{
			if (s_InFrame) throw new InvalidOperationException("EngineHost.Frame called inside a frame");
			s_InFrame = true;
			try { Busy(() => RunFrame(deltaTime)); } finally { s_InFrame = false; }
		}

		static void RunFrame(float deltaTime)
		{
			Time.Advance(deltaTime);
			Input.BeginFrame();
			RunStarts();
			// Fixed steps catch up with no per-frame cap, unlike Unity's Time.maximumDeltaTime. At
			// 1/30 s frames the first frame (time ≈0.033) runs one step at 0.02, and the second
			// (≈0.067) runs two, at 0.04 and 0.06.
			for (; s_FixedTime + Time.s_FixedDelta <= Time.s_Time + 1E-6; s_FixedTime += Time.s_FixedDelta)
			{
				s_InFixed = true;
				try { Broadcast("FixedUpdate"); } finally { s_InFixed = false; }
			}
			RunStarts();
			Broadcast("Update");
			foreach (var co in s_Coroutines.ToArray()) if (!co.m_Done && Ready(co)) Step(co);
			s_Coroutines.RemoveAll(c => c.m_Done);
			foreach (var inv in s_Invokes.ToArray())
			{
				if (!inv.owner.m_Dead && (inv.frame >= Time.frameCount || Time.s_Time < inv.time - 1E-6)) continue;
				RemoveRef(s_Invokes, inv);
				if (!inv.owner.m_Dead) Send(inv.owner, inv.method);
			}
			Broadcast("LateUpdate");
			Broadcast("OnGUI");
			for (int i = 0; i < 100 && s_DestroyQueue.Count > 0; i++)
			{
				var list = s_DestroyQueue.ToArray();
				s_DestroyQueue.Clear();
				foreach (var o in list) DestroyNow(o);
			}
			if (s_PendingLoad != null) { var n = s_PendingLoad; s_PendingLoad = null; LoadScene(n); }
			foreach (var op in s_Loads.ToArray())
			{
				if (!op.allowSceneActivation) { op.m_Progress = 0.9f; continue; }
				RemoveRef(s_Loads, op);
				LoadScene(op.m_Scene);
				op.m_Progress = 1f;
				op.m_Done = true;
			}
			s_Awoken.RemoveAll(c => c.m_Dead);
		}

		internal static void Reset()
		{
			foreach (var go in s_Roots.ToArray()) DestroyNow(go);
			foreach (var p in s_Prefabs.Values) DestroyNow(p);
			s_Roots.Clear(); s_BuildCreated.Clear(); s_Awoken.Clear(); s_StartQueue.Clear(); s_Coroutines.Clear();
			s_Invokes.Clear(); s_DestroyQueue.Clear(); s_Loads.Clear(); s_Prefabs.Clear(); Resources.s_Cache.Clear();
			s_PendingLoad = null; s_FixedTime = 0; s_BuildDepth = s_AssetDepth = s_Busy = 0;
			Time.Reset(); Input.Reset(); Application.Reset(); PlayerPrefs.Flush(); PlayerPrefs.s_Store = null; AudioListener.volume = 1f;
		}
	}
}
