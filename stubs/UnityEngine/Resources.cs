// Stand-in for Unity's Resources and TextAsset: files under "Resources" beside the program.
// A text asset (path + ".txt") must exist; art under materials/ and sound/ is a blank placeholder
// when its file is missing.
using System;
using System.IO;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public string text { get; private set; }
		internal TextAsset(string text) { this.text = text; }
	}

	public static class Resources
	{
		public static string folder = Path.Combine(AppContext.BaseDirectory, "Resources");

		public static Object Load(string path)
		{
			string file = Path.Combine(folder, path);
			Object o = null;
			if (File.Exists(file + ".txt")) o = new TextAsset(File.ReadAllText(file + ".txt"));
			else if (path.StartsWith("sound/")) o = new AudioClip();
			else if (path.StartsWith("materials/"))
			{
				Texture2D t = new Texture2D(64, 64);
				if (File.Exists(file + ".png")) t.LoadImage(File.ReadAllBytes(file + ".png"));
				o = t;
			}
			if (o != null) o.name = Path.GetFileName(path);
			return o;
		}
	}
}
