// Stand-in for Unity's Camera: every camera is an orthographic one looking straight down (-y) from
// height 0, centred on the origin; screen x follows world x and screen y follows world z.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public float aspect { get { return (float)Screen.width / Screen.height; } }

		static Camera fallback;
		/// The first active camera tagged MainCamera; a default one when the scene has none.
		public static Camera main
		{
			get {
				foreach (GameObject root in PlayerLoop.roots.ToArray())
				{
					Camera c = find(root.transform);
					if (c != null) return c;
				}
				if (fallback == null)
				{
					GameObject go = new GameObject("Default Camera");
					Object.DontDestroyOnLoad(go);
					fallback = go.AddComponent<Camera>();
				}
				return fallback;
			}
		}
		static Camera find(Transform t)
		{
			if (!t.gameObject.activeSelf || t.gameObject.destroyed) return null;
			if (t.gameObject.tag == "MainCamera")
				foreach (Component c in t.gameObject.components)
					if (c is Camera && !c.destroyed && ((Camera)c).enabled) return (Camera)c;
			foreach (Transform ch in t.children)
			{
				Camera c = find(ch);
				if (c != null) return c;
			}
			return null;
		}

		public Vector3 ViewportToWorldPoint(Vector3 v)
		{ return new Vector3((v.x - 0.5f) * 2f * orthographicSize * aspect, -v.z, (v.y - 0.5f) * 2f * orthographicSize); }
		public Vector3 WorldToViewportPoint(Vector3 w)
		{ return new Vector3(w.x / (2f * orthographicSize * aspect) + 0.5f, w.z / (2f * orthographicSize) + 0.5f, -w.y); }
		public Vector3 ScreenToWorldPoint(Vector3 s)
		{ return ViewportToWorldPoint(new Vector3(s.x / Screen.width, s.y / Screen.height, s.z)); }
		public Vector3 WorldToScreenPoint(Vector3 w)
		{ Vector3 v = WorldToViewportPoint(w); return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z); }
	}
}
