// Stand-in for the Unity player's loop: the root objects, the live scripts and the calls Unity
// makes on them by method name (Awake, Start, Update, OnPostRender, OnGUI, and any the host
// sends, e.g. OnApplicationPause, OnApplicationQuit). The host runs frame() once a frame.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class PlayerLoop
	{
		internal static readonly List<GameObject> roots = new List<GameObject>();
		static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
		static readonly List<Object> toDestroy = new List<Object>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		/// While a scene is being built, Awake waits until every object of it exists.
		internal static bool holdAwake;

		/// Every object without a parent, in creation order.
		public static GameObject[] rootObjects { get { return roots.ToArray(); } }

		internal static MethodInfo method(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (mi.Name == name && mi.GetParameters().Length <= 1) { m = mi; break; }
			return methods[key] = m;
		}
		static void call(MonoBehaviour mb, string name, object[] args)
		{
			MethodInfo m = method(mb.GetType(), name);
			if (m == null) return;
			try { m.Invoke(mb, m.GetParameters().Length == 0 ? null : args); }
			catch (TargetInvocationException e) { Debug.LogError(name + " of " + mb.GetType().Name + " on " + mb.name + ": " + e.InnerException); }
		}

		internal static void added(MonoBehaviour mb)
		{
			if (mb.transform.root.gameObject.asset) return;
			scripts.Add(mb);
			if (!holdAwake && mb.gameObject.activeInHierarchy) { mb.awoken = true; call(mb, "Awake", null); }
		}
		/// Awake for the scripts of an object (and its children) that has become active.
		internal static void wake(GameObject go)
		{
			if (!go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && !mb.awoken && !mb.destroyed) { mb.awoken = true; call(mb, "Awake", null); }
			}
			foreach (Transform t in go.transform.children.ToArray()) wake(t.gameObject);
		}

		internal static void destroyLater(Object o) { if (!ReferenceEquals(o, null)) toDestroy.Add(o); }
		static void destroyNow(Object o)
		{
			if (o is GameObject)
			{
				GameObject go = (GameObject)o;
				foreach (Transform t in go.transform.children.ToArray()) destroyNow(t.gameObject);
				foreach (Component c in go.components) c.destroyed = true;
				go.transform.attach(null);
				roots.Remove(go);
			}
			else if (o is Component && !(o is Transform)) ((Component)o).gameObject.components.Remove((Component)o);
			o.destroyed = true;
		}
		/// Destroys now every object not kept by DontDestroyOnLoad (a new level is loading).
		internal static void clearScene()
		{
			foreach (GameObject go in roots.ToArray())
				if (!go.keepOnLoad) destroyNow(go);
			scripts.RemoveAll(m => m.destroyed);
		}

		/// Sends a message by name to every awake, active and enabled script.
		public static void broadcast(string name, params object[] args) { send(name, false, args); }
		static void send(string name, bool started, object[] args)
		{
			foreach (MonoBehaviour mb in scripts.ToArray())
				if (mb.awoken && (mb.started || !started) && mb.isActiveAndEnabled) call(mb, name, args);
		}

		/// One frame: Start for new scripts, Update, OnPostRender (camera scripts), OnGUI, then the
		/// frame's destroys, a pending level load, and the clock.
		public static void frame()
		{
			foreach (MonoBehaviour mb in scripts.ToArray())
				if (!mb.started && mb.awoken && mb.isActiveAndEnabled) { mb.started = true; call(mb, "Start", null); }
			send("Update", true, null);
			foreach (MonoBehaviour mb in scripts.ToArray())
				if (mb.started && mb.isActiveAndEnabled && mb.gameObject.find(typeof(Camera)) != null) call(mb, "OnPostRender", null);
			GUI.beginFrame();
			send("OnGUI", true, null);
			foreach (Object o in toDestroy.ToArray()) destroyNow(o);
			toDestroy.Clear();
			scripts.RemoveAll(m => m.destroyed);
			SceneLoader.endFrame();
			Input.endFrame();
			Time.advance();
		}
	}
}
