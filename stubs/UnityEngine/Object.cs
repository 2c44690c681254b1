// Stand-in for Unity's Object: names, Unity's null for destroyed objects, Instantiate, Destroy.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string _name = "";
		public virtual string name { get { return _name; } set { _name = value; } }

		public static implicit operator bool(Object o) { return !isNull(o); }
		public static bool operator ==(Object a, Object b) { return isNull(a) ? isNull(b) : !isNull(b) && ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return ReferenceEquals(this, o) || (o == null && destroyed); }
		public override int GetHashCode() { return base.GetHashCode(); }
		/// <summary>
		/// Gives just the name, unlike Unity, which adds the type in parentheses after it.
		/// </summary>
		public override string ToString() { return name; }
		static bool isNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

		/// A component gives a copy of its whole object; assets (material, texture, mesh) a shallow copy.
		public static Object Instantiate(Object original)
		{
			if (original is GameObject) return cloneTree((GameObject)original);
			if (original is Component) { Component c = (Component)original; return cloneTree(c.gameObject).GetComponent(c.GetType()); }
			return original.copyAsset();
		}
		protected virtual Object copyAsset() { return (Object)MemberwiseClone(); }

		static GameObject cloneTree(GameObject src)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject go = cloneObject(src, null, map);
			go.name = src.name + "(Clone)";
			List<Component> made = new List<Component>();
			foreach (KeyValuePair<Object, Object> kv in map)
				if (kv.Value is Component) made.Add((Component)kv.Value);
			// References into the copied tree are pointed at the copies, as Unity does.
			foreach (Component c in made)
				for (Type t = c is Transform ? typeof(Component) : c.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						// Only a field whose own type is an Object is pointed at the copy here,
						// unlike Unity, which also remaps references held in serialized arrays and
						// lists.
						Object v = typeof(Object).IsAssignableFrom(f.FieldType) ? f.GetValue(c) as Object : null;
						Object to;
						if (!ReferenceEquals(v, null) && map.TryGetValue(v, out to)) f.SetValue(c, to);
					}
			foreach (Component c in made)
				if (c is MonoBehaviour) PlayerLoop.added((MonoBehaviour)c);
			return go;
		}

		static GameObject cloneObject(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(src.name, parent, src.activeSelf);
			map[src] = go;
			go.tag = src.tag; go.layer = src.layer; go.isPlaceholder = src.isPlaceholder;
			Transform st = src.transform, t = go.transform;
			map[st] = t;
			t.localPosition = st.localPosition; t.localRotation = st.localRotation; t.localScale = st.localScale;
			foreach (Component c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component n = c.copyComponent();
				n.gameObject = go;
				go.components.Add(n);
				map[c] = n;
			}
			foreach (Transform ch in st.children)
				cloneObject(ch.gameObject, t, map);
			return go;
		}

		/// Destroyed at the end of the frame, as Unity does.
		public static void Destroy(Object o) { PlayerLoop.destroyLater(o); }
		public static void DontDestroyOnLoad(Object o)
		{
			GameObject go = o is Component ? ((Component)o).gameObject : o as GameObject;
			// A child object marks its root as kept here, unlike Unity, which logs a warning and
			// keeps nothing when the object is not a root.
			if (go != null) go.transform.root.gameObject.keepOnLoad = true;
		}
	}
}
