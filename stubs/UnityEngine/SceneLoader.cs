// Stand-in for Unity's scene loading: a level is a text file Scenes/<name>.txt beside the program.
//
// One object a line; a tab (or the same run of spaces) deeper than the line above makes a child:
//   Name [tag=T] [layer=N] [inactive] [pos=x,y,z] [rot=x,y,z] [scale=x,y,z] [: Script, Script2]
// The name is the first word. Scripts and components are found by simple type name among the
// assemblies beside the program. Blank lines and lines starting with # are skipped. Every object is a
// placeholder (see GameObject.isPlaceholder). When the scene is built, each script's public field
// of an art type that is still null (GameObject, Transform, Texture, Texture2D, Mesh, Material,
// Font, AudioClip, TextMesh, a script type, and arrays of them) gets a blank placeholder; a
// GameObject is a placeholder prefab. A line "@field" under an object gives the field of that name of
// its scripts a placeholder prefab with the children indented below it (words as above).
// Then Awake runs in file order.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class SceneLoader
	{
		public static string folder = Path.Combine(AppContext.BaseDirectory, "Scenes");
		/// Level names by index, for LoadLevelAsync(int).
		public static string[] levels = { "preloader", "scn" };
		/// The level loaded last.
		public static string current { get; private set; }
		static string pending;
		static AsyncOperation pendingOp;
		/// Frames an asynchronous load takes.
		const int asyncFrames = 5;
		static int asyncFrame;

		internal static string nameOf(int index) { return levels[index]; }
		internal static void request(string name, AsyncOperation op) { pending = name; pendingOp = op; asyncFrame = 0; }

		internal static void endFrame()
		{
			if (pending == null) return;
			if (++asyncFrame < asyncFrames) { pendingOp.progress = 0.9f * asyncFrame / asyncFrames; return; }
			string name = pending;
			pending = null;
			load(name);
			pendingOp.progress = 1f;
			pendingOp.isDone = true;
		}

		/// Destroys the objects not kept by DontDestroyOnLoad, then builds the level.
		public static void load(string name)
		{
			PlayerLoop.clearScene();
			current = name;
			List<GameObject> made = new List<GameObject>();
			List<int> indents = new List<int>();
			List<Transform> parents = new List<Transform>();
			Dictionary<(GameObject, string), GameObject> prefabs = new Dictionary<(GameObject, string), GameObject>();
			PlayerLoop.holdAwake = true;
			try {
				foreach (string raw in File.ReadAllLines(Path.Combine(folder, name + ".txt")))
				{
					string line = raw.TrimEnd();
					string body = line.TrimStart();
					if (body.Length == 0 || body[0] == '#') continue;
					int indent = line.Length - body.Length;
					while (indents.Count > 0 && indents[indents.Count - 1] >= indent) { indents.RemoveAt(indents.Count - 1); parents.RemoveAt(parents.Count - 1); }
					Transform parent = parents.Count > 0 ? parents[parents.Count - 1] : null;
					GameObject go = build(body.TrimStart('@'), body[0] == '@' ? null : parent, body[0] == '@');
					if (body[0] == '@') prefabs[(parent.gameObject, go.name)] = go;
					else made.Add(go);
					indents.Add(indent); parents.Add(go.transform);
				}
				foreach (GameObject go in made)
					foreach (Component c in go.components)
						if (c is MonoBehaviour) fillFields(c, prefabs);
			}
			finally { PlayerLoop.holdAwake = false; }
			foreach (GameObject go in made)
				if (go.transform.parent == null) PlayerLoop.wake(go);
		}

		static GameObject build(string body, Transform parent, bool asset)
		{
			int colon = body.IndexOf(':');
			string head = colon < 0 ? body : body.Substring(0, colon);
			string[] words = head.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			GameObject go = new GameObject(words[0], parent, true, asset);
			go.isPlaceholder = true;
			for (int i = 1; i < words.Length; i++)
			{
				string w = words[i], v = w.Contains("=") ? w.Substring(w.IndexOf('=') + 1) : "";
				if (w == "inactive") go.SetActive(false);
				else if (w.StartsWith("tag=")) go.tag = v;
				else if (w.StartsWith("layer=")) go.layer = int.Parse(v);
				else if (w.StartsWith("pos=")) go.transform.localPosition = vec(v);
				else if (w.StartsWith("rot=")) go.transform.localRotation = Quaternion.Euler(vec(v));
				else if (w.StartsWith("scale=")) go.transform.localScale = vec(v);
				else throw new FormatException("scene: unknown word '" + w + "' in: " + body);
			}
			if (colon >= 0)
				foreach (string s in body.Substring(colon + 1).Split(','))
					if (s.Trim().Length > 0) go.AddComponent(type(s.Trim()));
			return go;
		}
		static Vector3 vec(string s)
		{
			string[] p = s.Split(',');
			Func<int, float> f = i => float.Parse(p[i], CultureInfo.InvariantCulture);
			return new Vector3(f(0), f(1), f(2));
		}

		static Type type(string name)
		{
			Type found = null;
			for (int pass = 0; pass < 2 && found == null; pass++)
			{
				// The game's assembly may not be loaded yet: load the assemblies beside the program.
				if (pass == 1)
					foreach (string dll in Directory.GetFiles(AppContext.BaseDirectory, "*.dll"))
						try { Assembly.Load(AssemblyName.GetAssemblyName(dll)); } catch (Exception) { }
				foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
				{
					Type[] types;
					try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types; }
					foreach (Type t in types)
						if (t != null && t.Name == name && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && (found == null || t.Namespace == null)) found = t;
				}
			}
			if (found == null) throw new TypeLoadException("scene: no component type " + name);
			return found;
		}

		static void fillFields(Component c, Dictionary<(GameObject, string), GameObject> prefabs)
		{
			GameObject prefab;
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				if (f.FieldType.IsArray)
				{
					Array arr = f.GetValue(c) as Array;
					if (arr == null || !artType(f.FieldType.GetElementType())) continue;
					for (int i = 0; i < arr.Length; i++)
						if (arr.GetValue(i) == null) arr.SetValue(blank(f.FieldType.GetElementType(), f.Name + i), i);
				}
				else if (f.FieldType == typeof(GameObject) && prefabs.TryGetValue((c.gameObject, f.Name), out prefab)) f.SetValue(c, prefab);
				else if (artType(f.FieldType) && f.GetValue(c) as Object == null) f.SetValue(c, blank(f.FieldType, f.Name));
			}
		}
		static bool artType(Type t)
		{
			return t == typeof(GameObject) || t == typeof(Texture) || t == typeof(Texture2D) || t == typeof(Mesh) || t == typeof(Material)
				|| t == typeof(Font) || t == typeof(AudioClip) || (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract);
		}
		/// A blank asset for an inspector field; a GameObject or component lives on a placeholder prefab.
		static Object blank(Type t, string name)
		{
			Object o;
			if (t == typeof(Texture) || t == typeof(Texture2D)) o = new Texture2D(64, 64);
			else if (t == typeof(Mesh)) o = Mesh.quad();
			else if (t == typeof(Material)) o = new Material();
			else if (t == typeof(Font)) o = new Font();
			else if (t == typeof(AudioClip)) o = new AudioClip();
			else {
				GameObject go = new GameObject(name, null, true, true);
				go.isPlaceholder = true;
				o = t == typeof(GameObject) ? go : (Object)(go.GetComponent(t) ?? go.AddComponent(t));
			}
			o.name = name;
			return o;
		}
	}
}
