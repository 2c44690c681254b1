// Stand-in for Unity's GameObject: components, activation, tag, layer, Find, SendMessage.
// isPlaceholder marks an object that stands for art this build lacks (a scene object or prefab):
// it answers a lookup of a missing render component or child with a blank one it keeps.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		public bool isPlaceholder;
		internal bool keepOnLoad;
		/// A prefab asset: not in the scene, so not found, updated or drawn; its copies are.
		internal bool asset;
		internal readonly List<Component> components = new List<Component>();
		public Transform transform { get; private set; }
		public bool activeSelf { get; private set; }

		static readonly Type[] renderTypes = { typeof(MeshFilter), typeof(MeshRenderer), typeof(Renderer), typeof(TextMesh), typeof(GUITexture), typeof(GUIText) };

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, null, true) { }
		internal GameObject(string name, Transform parent, bool active, bool asset = false)
		{
			this.name = name;
			this.asset = asset;
			activeSelf = active;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			transform.attach(parent);
		}

		public bool activeInHierarchy
		{ get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (activeSelf == value) return;
			activeSelf = value;
			// A script on an object that was inactive wakes when the object first becomes active.
			if (activeInHierarchy) PlayerLoop.wake(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			// A TextMesh draws through a MeshRenderer that Unity adds with it; placeholder quad art has one too.
			if ((c is TextMesh || (isPlaceholder && c is MeshFilter)) && find(typeof(MeshRenderer)) == null) AddComponent(typeof(MeshRenderer));
			// A blank quad is one world unit (a tenth of the screen's height) square.
			if (isPlaceholder && c is MeshFilter) { ((MeshFilter)c).sharedMesh = Mesh.quad(); if (transform.localScale == Vector3.one) transform.localScale = new Vector3(100, 100, 1); }
			if (isPlaceholder && c is Renderer) ((Renderer)c).sharedMaterial = new Material { mainTexture = new Texture2D(64, 64) };
			// The game's text art: fontSize 80 at a size that makes a line 0.2 units high at scale 1
			// (its font size setter scales the object by 50 * size / Screen.height).
			if (isPlaceholder && c is TextMesh) { ((TextMesh)c).fontSize = 80; ((TextMesh)c).characterSize = 0.025f; }
			if (isPlaceholder && c is GUITexture) { ((GUITexture)c).texture = new Texture2D(64, 64); ((GUITexture)c).pixelInset = new Rect(-32, -32, 64, 64); }
			// Placeholder art is turned to face the top-down camera: a quad's or text's local y
			// along world z, as the game's GUI art lies.
			if (isPlaceholder && (c is MeshFilter || c is TextMesh) && Mathf.Abs((transform.rotation * new Vector3(0, 0, 1)).y) < 0.5f)
				transform.localRotation = transform.localRotation * Quaternion.Euler(90, 0, 0);
			if (c is MonoBehaviour) PlayerLoop.added((MonoBehaviour)c);
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			Component c = find(type);
			if (c != null) return c;
			if (isPlaceholder && Array.IndexOf(renderTypes, type) >= 0)
				return AddComponent(type == typeof(Renderer) ? typeof(MeshRenderer) : type);
			return null;
		}
		/// The component of a type if the object has one, with no placeholder made.
		internal Component find(Type type)
		{
			foreach (Component c in components)
				if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T[] GetComponents<T>()
		{
			List<T> l = new List<T>();
			foreach (Component c in components)
				if (!c.destroyed && c is T) l.Add((T)(object)c);
			return l.ToArray();
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }

		/// An active object by name, or by path from a root object ("a/b").
		public static GameObject Find(string name)
		{
			string[] path = name.TrimStart('/').Split('/');
			foreach (GameObject root in PlayerLoop.roots.ToArray())
			{
				if (root.destroyed || root.name != path[0] || !root.activeSelf) continue;
				Transform t = root.transform;
				for (int i = 1; i < path.Length && t != null; i++) t = t.findActive(path[i]);
				if (t != null) return t.gameObject;
			}
			if (path.Length > 1) return null;
			foreach (GameObject root in PlayerLoop.roots.ToArray())
				if (!root.destroyed && root.activeSelf)
				{
					Transform t = root.transform.findDeep(name);
					if (t != null) return t.gameObject;
				}
			return null;
		}

		/// Calls the named method (any access) on every script of this object, with the argument if it takes one.
		public void SendMessage(string methodName, object value)
		{
			bool found = false;
			foreach (Component c in components.ToArray())
			{
				if (!(c is MonoBehaviour) || c.destroyed) continue;
				MethodInfo m = PlayerLoop.method(c.GetType(), methodName);
				if (m == null) continue;
				found = true;
				m.Invoke(c, m.GetParameters().Length == 0 ? null : new object[] { value });
			}
			if (!found) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
	}
}
