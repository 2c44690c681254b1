// Stand-in for Unity's Component, Behaviour and MonoBehaviour.
using System;

namespace UnityEngine
{
	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public Renderer renderer { get { return gameObject.GetComponent<Renderer>(); } }
		public GUIText guiText { get { return gameObject.GetComponent<GUIText>(); } }
		public GUITexture guiTexture { get { return gameObject.GetComponent<GUITexture>(); } }
		/// The copy Instantiate puts on the cloned object: every field copied.
		internal virtual Component copyComponent() { Component c = (Component)MemberwiseClone(); c.destroyed = false; return c; }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
		public bool isActiveAndEnabled { get { return enabled && !destroyed && gameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		/// <summary>
		/// Copies every field; Unity's Instantiate copies only the serialized fields of a
		/// MonoBehaviour.
		/// </summary>
		internal override Component copyComponent()
		{
			MonoBehaviour m = (MonoBehaviour)base.copyComponent();
			m.awoken = m.started = false;
			return m;
		}
	}
}
