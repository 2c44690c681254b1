// The Unity player's part: sets the screen size, loads the "preloader" scene and runs frames,
// reading commands from standard input, one a line:
//   frames N | tap X Y | drag X1 Y1 X2 Y2 N | key Escape | dump | quit
// Screen pixels count from the bottom left, as Unity's do. Settings: GAME_SCREEN_WIDTH,
// GAME_SCREEN_HEIGHT (default 1280x720); the engine stand-in reads
// GAME_DATA_DIR, GAME_PLATFORM and GAME_LANGUAGE, the Android stand-in GAME_PLAYER_ID,
// GAME_PLAYER_NAME and GAME_RELAY_PORT.
using System;
using System.Globalization;
using UnityEngine;

static class Host
{
	static int frameNo;

	static void Main()
	{
		Screen.width = setting("GAME_SCREEN_WIDTH", 1280);
		Screen.height = setting("GAME_SCREEN_HEIGHT", 720);
		SceneLoader.load("preloader");
		frame();
		string line;
		while (!Application.quitRequested && (line = Console.ReadLine()) != null)
		{
			string[] a = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (a.Length == 0) continue;
			switch (a[0])
			{
				case "frames": for (int i = int.Parse(a[1]); i > 0 && !Application.quitRequested; i--) frame(); break;
				case "tap": drag(num(a[1]), num(a[2]), num(a[1]), num(a[2]), 0); break;
				case "drag": drag(num(a[1]), num(a[2]), num(a[3]), num(a[4]), int.Parse(a[5])); break;
				case "key":
					KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), a[1]);
					Input.feedKey(key, true); frame();
					Input.feedKey(key, false); frame();
					break;
				case "dump": dump(); break;
				case "quit": Application.Quit(); break;
				default: Console.Error.WriteLine("unknown command: " + line); break;
			}
		}
		PlayerLoop.broadcast("OnApplicationQuit");
	}

	static int setting(string name, int def)
	{
		int v;
		return int.TryParse(Environment.GetEnvironmentVariable(name), out v) ? v : def;
	}
	static float num(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }
	static void frame() { PlayerLoop.frame(); frameNo++; }

	/// A touch that begins at the first point, moves to the second over n frames and ends there.
	static void drag(float x1, float y1, float x2, float y2, int n)
	{
		Input.feedTouch(true, TouchPhase.Began, new Vector2(x1, y1)); frame();
		for (int i = 1; i <= n; i++) { Input.feedTouch(true, TouchPhase.Moved, new Vector2(x1 + (x2 - x1) * i / n, y1 + (y2 - y1) * i / n)); frame(); }
		Input.feedTouch(false, TouchPhase.Ended, new Vector2(x2, y2)); frame();
	}

	/// The screen: every active object with an enabled renderer or GUI element, as
	/// "path x y width height" and its text in quotes, then what OnGUI drew last frame.
	static void dump()
	{
		Console.WriteLine("# frame " + frameNo + " screen " + Screen.width + "x" + Screen.height);
		foreach (GameObject root in PlayerLoop.rootObjects) dump(root.transform, root.name);
		foreach (GUI.Draw d in GUI.drawn)
			Console.WriteLine("GUI.DrawTexture/" + (d.texture == null ? "" : d.texture.name) + " " + rect(new Rect(d.rect.x, Screen.height - d.rect.yMax, d.rect.width, d.rect.height)));
		Console.WriteLine(".");
	}
	static void dump(Transform t, string path)
	{
		GameObject go = t.gameObject;
		if (!go.activeInHierarchy) return;
		Renderer[] r = go.GetComponents<Renderer>();
		TextMesh[] tm = go.GetComponents<TextMesh>();
		GUITexture[] gt = go.GetComponents<GUITexture>();
		GUIText[] gx = go.GetComponents<GUIText>();
		string text = tm.Length > 0 ? tm[0].text : gx.Length > 0 && gx[0].enabled ? gx[0].text : null;
		if (r.Length > 0 && r[0].enabled)
		{
			Bounds b = r[0].bounds;
			Vector3 lo = Camera.main.WorldToScreenPoint(b.min), hi = Camera.main.WorldToScreenPoint(b.max);
			Console.WriteLine(path + " " + rect(new Rect(lo.x, lo.y, hi.x - lo.x, hi.y - lo.y)) + quote(text));
		}
		else if (gt.Length > 0 && gt[0].enabled) Console.WriteLine(path + " " + rect(gt[0].GetScreenRect()) + quote(text));
		else if (gx.Length > 0 && gx[0].enabled) Console.WriteLine(path + " " + rect(gx[0].GetScreenRect()) + quote(text));
		foreach (Transform c in t) dump(c, path + "/" + c.name);
	}
	static string rect(Rect r)
	{ return string.Format(CultureInfo.InvariantCulture, "{0:F0} {1:F0} {2:F0} {3:F0}", r.x, r.y, r.width, r.height); }
	static string quote(string s)
	{ return s == null ? "" : " \"" + s.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\n", "\\n") + "\""; }
}
