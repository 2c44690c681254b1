// Stand-in for Unity's Transform: the object tree and positions composed from the parents'
// local position, rotation and scale.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum Space { World, Self }

	/// <summary>
	/// Sealed here, unlike Unity, where RectTransform derives from Transform.
	/// </summary>
	public sealed class Transform : Component, IEnumerable
	{
		Transform _parent;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		internal Transform() { }

		internal void attach(Transform p)
		{
			if (_parent != null) _parent.children.Remove(this);
			else PlayerLoop.roots.Remove(gameObject);
			_parent = p;
			if (p != null) p.children.Add(this);
			else if (!gameObject.asset) PlayerLoop.roots.Add(gameObject);
		}

		/// Setting the parent keeps the world position, rotation and scale, as in Unity.
		public Transform parent
		{
			get { return _parent; }
			set {
				Vector3 pos = position, scale = lossyScale;
				Quaternion rot = rotation;
				attach(value);
				position = pos;
				rotation = rot;
				localScale = value == null ? scale : div(scale, value.lossyScale);
			}
		}
		public Transform root { get { return _parent == null ? this : _parent.root; } }

		public Vector3 position
		{
			get { return _parent == null ? localPosition : _parent.TransformPoint(localPosition); }
			set { localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
			set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}
		/// The world scale along each of the object's own axes.
		public Vector3 lossyScale
		{
			get {
				Quaternion r = rotation;
				return new Vector3(Vector3.Dot(r * new Vector3(1, 0, 0), TransformVector(new Vector3(1, 0, 0))),
					Vector3.Dot(r * new Vector3(0, 1, 0), TransformVector(new Vector3(0, 1, 0))),
					Vector3.Dot(r * new Vector3(0, 0, 1), TransformVector(new Vector3(0, 0, 1))));
			}
		}
		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 v = localPosition + localRotation * Vector3.Scale(localScale, p);
			return _parent == null ? v : _parent.TransformPoint(v);
		}
		public Vector3 TransformVector(Vector3 p)
		{
			Vector3 v = localRotation * Vector3.Scale(localScale, p);
			return _parent == null ? v : _parent.TransformVector(v);
		}
		public Vector3 InverseTransformPoint(Vector3 w)
		{
			Vector3 p = _parent == null ? w : _parent.InverseTransformPoint(w);
			return div(Quaternion.Inverse(localRotation) * (p - localPosition), localScale);
		}
		static Vector3 div(Vector3 a, Vector3 b)
		{ return new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z); }

		public void Rotate(Vector3 eulers, Space relativeTo = Space.Self)
		{
			if (relativeTo == Space.Self) localRotation = localRotation * Quaternion.Euler(eulers);
			else rotation = Quaternion.Euler(eulers) * rotation;
		}
		public void Translate(Vector3 v) { position += rotation * v; }

		/// A direct child (inactive too), or a path of them ("a/b"). A placeholder object answers a
		/// child it lacks with a blank one it keeps.
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in t.children)
					if (c.name == part && !c.gameObject.destroyed) { next = c; break; }
				if (next == null && t.gameObject.isPlaceholder) next = blankChild(t, part);
				if ((t = next) == null) return null;
			}
			return t;
		}
		static Transform blankChild(Transform parent, string name)
		{
			GameObject go = new GameObject(name, parent, true);
			go.isPlaceholder = true;
			go.layer = parent.gameObject.layer;
			return go.transform;
		}
		internal Transform findActive(string name)
		{
			foreach (Transform c in children)
				if (c.name == name && c.gameObject.activeSelf && !c.gameObject.destroyed) return c;
			return null;
		}
		internal Transform findDeep(string name)
		{
			if (name == this.name) return this;
			foreach (Transform c in children.ToArray())
			{
				if (!c.gameObject.activeSelf || c.gameObject.destroyed) continue;
				Transform t = c.findDeep(name);
				if (t != null) return t;
			}
			return null;
		}

		public int childCount { get { return children.Count; } }
		/// <summary>
		/// An index out of range throws the list's ArgumentOutOfRangeException here, unlike Unity,
		/// which throws a UnityException about the child being out of bounds.
		/// </summary>
		public Transform GetChild(int index) { return children[index]; }
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
	}
}
