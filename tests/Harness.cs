using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using UnityEngine;

/// <summary>
/// Starts the game in this process the way the host does (preloader scene, then frames), once for
/// the whole run, and the host itself as a child process for tests that restart the game.
/// </summary>
static class Harness
{
	public static readonly string dataDir = Path.Combine(Path.GetTempPath(), "billiards-tests-" + Environment.ProcessId);

	[ModuleInitializer]
	internal static void init()
	{
		if (Directory.Exists(dataDir)) Directory.Delete(dataDir, true);
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", dataDir);
		// The relay (stubs/Relay) on a free port, read by the game services at boot.
		TcpListener l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		relayPort = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		MethodInfo main = Assembly.Load("Relay").GetType("Relay").GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);
		new Thread(() => main.Invoke(null, new object[] { new string[] { relayPort.ToString() } })) { IsBackground = true }.Start();
		for (int i = 0; i < 100; i++)
			try { new TcpClient("127.0.0.1", relayPort).Close(); break; }
			catch (SocketException) { Thread.Sleep(20); }
		Environment.SetEnvironmentVariable("GAME_RELAY_PORT", relayPort.ToString());
	}
	public static int relayPort;

	static bool booted;
	/// Loads the preloader and runs frames until the main scene has started.
	public static void boot()
	{
		if (booted) return;
		booted = true;
		Screen.width = 1280;
		Screen.height = 720;
		SceneLoader.load("preloader");
		for (int i = 0; i < 200 && BillCamera.get() == null; i++) PlayerLoop.frame();
		frames(10);
	}

	/// The match BillGame built, found through its start listener.
	public static Game.GameMain match()
	{
		object fw = typeof(Framework.FW).GetField("singleton", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
		var disps = (Dictionary<Type, object>)typeof(Framework.EventDispatcherBase).GetField("disps", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(fw);
		object disp = disps[typeof(Bill.Game.CmdGameModeStartReq)];
		Delegate d = (Delegate)disp.GetType().GetField("evnt", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(disp);
		foreach (Delegate x in d.GetInvocationList())
			if (x.Target != null && x.Target.GetType().FullName == "Bill.BillGame")
				return (Game.GameMain)x.Target.GetType().GetField("game", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(x.Target);
		return null;
	}

	public static void frames(int n) { for (int i = 0; i < n; i++) PlayerLoop.frame(); }

	public static void tap(float x, float y) { drag(x, y, x, y, 0); }
	public static void drag(float x1, float y1, float x2, float y2, int n)
	{
		Input.feedTouch(true, TouchPhase.Began, new Vector2(x1, y1)); PlayerLoop.frame();
		for (int i = 1; i <= n; i++) { Input.feedTouch(true, TouchPhase.Moved, new Vector2(x1 + (x2 - x1) * i / n, y1 + (y2 - y1) * i / n)); PlayerLoop.frame(); }
		Input.feedTouch(false, TouchPhase.Ended, new Vector2(x2, y2)); PlayerLoop.frame();
	}

	/// Texts of every active TextMesh, in tree order; GetComponents makes no blank placeholder.
	public static List<string> texts()
	{
		List<string> res = new List<string>();
		foreach (GameObject root in PlayerLoop.rootObjects) texts(root.transform, res);
		return res;
	}
	static void texts(Transform t, List<string> res)
	{
		if (!t.gameObject.activeInHierarchy) return;
		TextMesh[] tm = t.gameObject.GetComponents<TextMesh>();
		if (tm.Length > 0 && !string.IsNullOrEmpty(tm[0].text)) res.Add(tm[0].text);
		foreach (Transform c in t) texts(c, res);
	}

	/// Runs the host on a command script with its own data folder and returns what it printed.
	public static string host(string data, string script, params string[] env)
	{
		string dll = Path.Combine(AppContext.BaseDirectory, "Host.dll");
		ProcessStartInfo si = new ProcessStartInfo("dotnet", "\"" + dll + "\"")
		{ RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true, WorkingDirectory = AppContext.BaseDirectory };
		si.Environment["GAME_DATA_DIR"] = data;
		for (int i = 0; i + 1 < env.Length; i += 2) si.Environment[env[i]] = env[i + 1];
		using (Process p = Process.Start(si))
		{
			p.ErrorDataReceived += (s, e) => { };
			p.BeginErrorReadLine();
			p.StandardInput.Write(script + "\nquit\n");
			p.StandardInput.Close();
			string output = p.StandardOutput.ReadToEnd();
			p.WaitForExit();
			return output;
		}
	}
}
