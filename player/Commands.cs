// Stands in for the Unity player's input and frame pacing: typed commands (see README.md) become finger
// taps, mouse presses, keys and app pause/quit, and frames run between them.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

public static class Commands
{
	public static bool RealTime;          // frames paced at Application.targetFrameRate (false: as fast as possible)
	public static bool Done { get; private set; }
	static bool paused;
	static readonly Stopwatch clock = Stopwatch.StartNew();
	static double nextFrame;

	static int Fps { get { return Application.targetFrameRate > 0 ? Application.targetFrameRate : 30; } }
	static void Print(string s) { EngineHost.Output(s); }

	// One frame; while the app is paused (in the background) no frame runs, only the time passes.
	public static void Frame()
	{
		if (Done) return;
		if (RealTime)
		{
			double now = clock.Elapsed.TotalSeconds;
			nextFrame = Math.Max(nextFrame + 1.0 / Fps, now - 0.1);
			if (nextFrame > now) Thread.Sleep(TimeSpan.FromSeconds(nextFrame - now));
		}
		if (!paused) EngineHost.Frame();
		CheckQuit();
	}

	static void Frames(int n) { for (int i = 0; i < n && !Done; i++) Frame(); }

	static void CheckQuit()
	{
		if (EngineHost.QuitRequested && !Done) Quit();
	}

	static void Quit()
	{
		EngineHost.Quit();
		Done = true;
	}

	// For tests that run several sessions in one process.
	public static void Reset() { Done = false; paused = false; }

	public static void Run(string line)
	{
		int hash = line.IndexOf('#');
		if (hash >= 0) line = line.Substring(0, hash);
		line = line.Trim();
		if (line.Length == 0 || Done) return;
		int sp = line.IndexOf(' ');
		string cmd = sp < 0 ? line : line.Substring(0, sp), rest = sp < 0 ? "" : line.Substring(sp + 1).Trim();
		var a = rest.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		switch (cmd)
		{
			case "wait": Frames((int)Math.Round(F(a[0]) * Fps)); break;
			case "click": Click(rest); break;
			case "touch":
				{
					var p = new Vector3(F(a[0]), F(a[1]), 0f);
					EngineHost.SetMouse(p, true); Frame();
					EngineHost.SetMouse(p, false); Frame();
					break;
				}
			case "swipe":
				{
					var p1 = new Vector3(F(a[0]), F(a[1]), 0f);
					var p2 = new Vector3(F(a[2]), F(a[3]), 0f);
					EngineHost.SetMouse(p1, true); Frame();
					for (int i = 1; i <= 5; i++) { EngineHost.SetMouse(Vector3.Lerp(p1, p2, i / 5f), true); Frame(); }
					EngineHost.SetMouse(p2, false); Frame();
					break;
				}
			case "slide":
				if (a.Length < 2) { Print("error: slide PATH VALUE"); break; }
				Slide(rest.Substring(0, rest.LastIndexOf(' ')), F(a[a.Length - 1]));
				break;
			case "key":
				if (rest != "escape") { Print("error: only 'key escape' is known"); break; }
				EngineHost.SetKey(KeyCode.Escape, true); Frame();
				EngineHost.SetKey(KeyCode.Escape, false); Frame();
				break;
			case "pause": paused = true; EngineHost.Pause(true); break;
			case "resume": paused = false; EngineHost.Pause(false); break;
			case "show": Show(rest); break;
			case "quit": Quit(); break;
			default: Print("error: unknown command '" + cmd + "'"); break;
		}
		CheckQuit();
	}

	static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	static void Click(string path)
	{
		var go = Find(path);
		if (go == null) return;
		var b = go.GetComponent<Button>();
		if (b == null) { Print("error: no button at " + path); return; }
		if (!Active(go) || !b.enabled || !b.interactable) { Print("error: button not active: " + path); return; }
		if (Covered(go)) { Print("error: button covered: " + path); return; }
		// As the event system does, an exception in a handler is logged and the player goes on.
		try { b.onClick.Invoke(); } catch (Exception e) { UnityEngine.Debug.LogException(e); }
		Frame();
	}

	// Drawn later means on top: a Cover on a later sibling of the button, or a whole-screen Cover anywhere in
	// a later sibling of the button or of its parents, hides it.
	static bool Covered(GameObject g)
	{
		for (var t = g.transform; t.parent != null; t = t.parent)
		{
			bool later = false;
			foreach (Transform s in t.parent)
			{
				if (later)
					foreach (var c in s.GetComponentsInChildren<Cover>())
						if (c.wholeScreen || (c.transform == s && t == g.transform)) return true;
				later |= s == t;
			}
		}
		return false;
	}

	static void Slide(string path, float value)
	{
		var go = Find(path);
		if (go == null) return;
		var s = go.GetComponent<Slider>();
		if (s == null || !Active(go)) { Print("error: no active slider at " + path); return; }
		s.value = value;
		Frame();
	}

	// Scene objects depth-first, each with its path; paths shared by several objects get [N] (0-based).
	static List<KeyValuePair<GameObject, string>> Objects()
	{
		var list = new List<KeyValuePair<GameObject, string>>();
		foreach (var r in EngineHost.Roots) Walk(r.transform, r.name, list);
		var count = new Dictionary<string, int>();
		foreach (var e in list) count[e.Value] = count.TryGetValue(e.Value, out int c) ? c + 1 : 1;
		var seen = new Dictionary<string, int>();
		for (int i = 0; i < list.Count; i++)
		{
			string p = list[i].Value;
			if (count[p] < 2) continue;
			seen[p] = seen.TryGetValue(p, out int n) ? n + 1 : 0;
			list[i] = new KeyValuePair<GameObject, string>(list[i].Key, p + "[" + seen[p] + "]");
		}
		return list;
	}

	static void Walk(Transform t, string path, List<KeyValuePair<GameObject, string>> list)
	{
		list.Add(new KeyValuePair<GameObject, string>(t.gameObject, path));
		foreach (Transform c in t) Walk(c, path + "/" + c.name, list);
	}

	static bool Active(GameObject g)
	{
		for (var t = g.transform; t != null; t = t.parent) if (!t.gameObject.activeSelf) return false;
		return true;
	}

	static GameObject Find(string path)
	{
		path = path.Trim().TrimStart('/');
		var list = Objects();
		foreach (var e in list) if (e.Value == path) return e.Key;
		// "[N]" is optional when only the first of several is meant
		foreach (var e in list) if (e.Value == path + "[0]") return e.Key;
		Print("error: nothing at " + path);
		return null;
	}

	static void Show(string path)
	{
		var list = Objects();
		GameObject top = path.Length > 0 ? Find(path) : null;
		if (path.Length > 0 && top == null) return;
		foreach (var e in list)
		{
			if (top != null && !Under(e.Key.transform, top.transform)) continue;
			if (!Active(e.Key)) continue;
			var text = e.Key.GetComponent<Text>();
			if (text != null && text.enabled) Print(e.Value + " = " + (text.text ?? "").Replace("\n", "\\n"));
			var b = e.Key.GetComponent<Button>();
			if (b != null && b.enabled) Print(e.Value + " [button]" + (b.interactable ? "" : " (not interactable)") + (Covered(e.Key) ? " (covered)" : ""));
			var sl = e.Key.GetComponent<Slider>();
			if (sl != null) Print(e.Value + " [slider " + sl.value.ToString("0.##", CultureInfo.InvariantCulture) + "]");
		}
	}

	static bool Under(Transform t, Transform top)
	{
		for (; t != null; t = t.parent) if (t == top) return true;
		return false;
	}
}
