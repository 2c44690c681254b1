// Stand-in for Unity's immediate GUI and GUI elements (GUI, GUITexture, GUIText). Nothing is drawn:
// GUI.DrawTexture records what it would draw this frame, for the host's dump.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class GUI
	{
		public struct Draw { public Rect rect; public Texture texture; }
		/// What OnGUI drew in the last frame, in screen pixels from the top left, clipped by groups.
		public static readonly List<Draw> drawn = new List<Draw>();
		static readonly Stack<Rect> groups = new Stack<Rect>();

		public static void BeginGroup(Rect position)
		{
			Rect top = groups.Count > 0 ? groups.Peek() : new Rect(0, 0, Screen.width, Screen.height);
			groups.Push(clip(new Rect(top.x + position.x, top.y + position.y, position.width, position.height), top));
		}
		public static void EndGroup() { groups.Pop(); }
		public static void DrawTexture(Rect position, Texture image)
		{
			Rect top = groups.Count > 0 ? groups.Peek() : new Rect(0, 0, Screen.width, Screen.height);
			drawn.Add(new Draw { rect = clip(new Rect(top.x + position.x, top.y + position.y, position.width, position.height), top), texture = image });
		}
		static Rect clip(Rect r, Rect c)
		{
			float x0 = Mathf.Max(r.xMin, c.xMin), y0 = Mathf.Max(r.yMin, c.yMin);
			return new Rect(x0, y0, Mathf.Max(0, Mathf.Min(r.xMax, c.xMax) - x0), Mathf.Max(0, Mathf.Min(r.yMax, c.yMax) - y0));
		}
		internal static void beginFrame() { drawn.Clear(); groups.Clear(); }
	}

	public class GUIElement : Behaviour { }

	/// A texture drawn at its object's viewport position (x, y) plus pixelInset.
	public class GUITexture : GUIElement
	{
		public Texture texture;
		public Color color = Color.gray;
		public Rect pixelInset;
		public Rect GetScreenRect()
		{
			Vector3 p = transform.position;
			return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
		}
	}

	/// A text drawn at its object's viewport position (x, y); its size is estimated like TextMesh's.
	public class GUIText : GUIElement
	{
		public string text = "";
		public int fontSize;
		public TextAnchor anchor;
		Material _material;
		public Material material { get { return _material ?? (_material = new Material()); } set { _material = value; } }
		public Rect GetScreenRect()
		{
			string[] lines = (text ?? "").Split('\n');
			int len = 0;
			foreach (string l in lines) len = Mathf.Max(len, l.Length);
			float lh = fontSize == 0 ? 16 : fontSize, w = len * lh * 0.5f, h = lines.Length * lh;
			Vector3 p = transform.position;
			int a = (int)anchor;
			return new Rect(p.x * Screen.width - w * (a % 3) * 0.5f, p.y * Screen.height - h + h * (a / 3) * 0.5f, w, h);
		}
	}
}
