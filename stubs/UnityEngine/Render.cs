// Stand-in for Unity's rendering types: Texture, Texture2D, Material, Mesh, MeshFilter,
// Renderer, MeshRenderer, TextMesh, Font, Bounds. Nothing is drawn; renderers report world bounds.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TextureFormat { ARGB4444 = 2 }
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum TextAlignment { Left, Center, Right }

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		Color[] pixels;
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
		Color[] px() { return pixels ?? (pixels = new Color[width * height]); }
		public Color GetPixel(int x, int y) { return x < 0 || y < 0 || x >= width || y >= height ? new Color(0, 0, 0, 0) : px()[y * width + x]; }
		public void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < width && y < height) px()[y * width + x] = c; }
		public void Apply() { }
		/// Takes the size from a PNG header; the pixels stay blank.
		public bool LoadImage(byte[] data)
		{
			if (data == null || data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return false;
			width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
			height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
			pixels = null;
			return true;
		}
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
	}

	public class Font : Object
	{
		public Material material = new Material();
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public int[] triangles = new int[0];
		protected override Object copyAsset()
		{
			Mesh m = (Mesh)base.copyAsset();
			m.vertices = (Vector3[])vertices.Clone(); m.uv = (Vector2[])uv.Clone(); m.triangles = (int[])triangles.Clone();
			return m;
		}
		/// The blank stand-in for a missing GUI quad: 4 vertices with UVs, 1/100 unit square in the
		/// local x-y plane (the game sizes GUI quads as localScale / 100).
		public static Mesh quad()
		{
			Mesh m = new Mesh();
			m.name = "quad";
			m.vertices = new[] { new Vector3(-0.005f, -0.005f, 0), new Vector3(0.005f, -0.005f, 0), new Vector3(-0.005f, 0.005f, 0), new Vector3(0.005f, 0.005f, 0) };
			m.uv = new[] { new Vector2(0, 0), new Vector2(1, 0), new Vector2(0, 1), new Vector2(1, 1) };
			m.triangles = new[] { 0, 2, 1, 2, 3, 1 };
			return m;
		}
	}

	public class MeshFilter : Component
	{
		Mesh _mesh;
		bool own;
		public Mesh sharedMesh { get { return _mesh; } set { _mesh = value; own = false; } }
		/// Reading mesh gives this filter its own copy first, as Unity does.
		public Mesh mesh
		{
			get {
				if (_mesh == null) { _mesh = new Mesh(); own = true; }
				if (!own) { _mesh = (Mesh)Instantiate(_mesh); own = true; }
				return _mesh;
			}
			set { _mesh = value; own = false; }
		}
		internal override Component copyComponent() { MeshFilter f = (MeshFilter)base.copyComponent(); f.own = false; return f; }
	}

	public struct Bounds
	{
		public Vector3 center, size;
		public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
		public Vector3 extents { get { return size * 0.5f; } }
		public Vector3 min { get { return center - extents; } }
		public Vector3 max { get { return center + extents; } }
		internal static Bounds around(List<Vector3> pts)
		{
			if (pts.Count == 0) return new Bounds();
			Vector3 lo = pts[0], hi = pts[0];
			foreach (Vector3 p in pts)
			{
				lo = new Vector3(Math.Min(lo.x, p.x), Math.Min(lo.y, p.y), Math.Min(lo.z, p.z));
				hi = new Vector3(Math.Max(hi.x, p.x), Math.Max(hi.y, p.y), Math.Max(hi.z, p.z));
			}
			return new Bounds((lo + hi) * 0.5f, hi - lo);
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material _material;
		bool own;
		public Material sharedMaterial { get { return _material; } set { _material = value; own = false; } }
		/// Reading material gives this renderer its own copy first, as Unity does.
		public Material material
		{
			get {
				if (_material == null) { _material = new Material(); own = true; }
				if (!own) { _material = (Material)Instantiate(_material); own = true; }
				return _material;
			}
			set { _material = value; own = false; }
		}
		internal override Component copyComponent() { Renderer r = (Renderer)base.copyComponent(); r.own = false; return r; }

		/// World bounds of the text (TextMesh) or of the mesh (MeshFilter) under the object's transform.
		public Bounds bounds
		{
			get {
				List<Vector3> pts = new List<Vector3>();
				TextMesh tm = gameObject.find(typeof(TextMesh)) as TextMesh;
				MeshFilter mf = gameObject.find(typeof(MeshFilter)) as MeshFilter;
				if (tm != null) pts.AddRange(tm.localCorners());
				else if (mf != null && mf.sharedMesh != null) pts.AddRange(mf.sharedMesh.vertices);
				for (int i = 0; i < pts.Count; i++) pts[i] = transform.TransformPoint(pts[i]);
				if (pts.Count == 0) pts.Add(transform.position);
				return Bounds.around(pts);
			}
		}
	}

	public class MeshRenderer : Renderer { }

	public class TextMesh : Component
	{
		public string text = "";
		public int fontSize;
		public float characterSize = 1f;
		public TextAnchor anchor = TextAnchor.UpperLeft;
		public TextAlignment alignment;
		public Font font;
		public Color color = Color.white;

		/// The text's box in the local x-y plane: a line is fontSize/10 units high (13 when fontSize
		/// is 0) times characterSize, a character half as wide.
		internal Vector3[] localCorners()
		{
			string[] lines = (text ?? "").Split('\n');
			int len = 0;
			foreach (string l in lines) len = Math.Max(len, l.Length);
			float lh = (fontSize == 0 ? 13 : fontSize) * 0.1f * characterSize;
			float w = len * lh * 0.5f, h = lines.Length * lh;
			int a = (int)anchor;
			float x0 = -w * (a % 3) * 0.5f, y1 = h * (a / 3) * 0.5f;
			return new[] { new Vector3(x0, y1 - h, 0), new Vector3(x0 + w, y1, 0) };
		}
	}
}
