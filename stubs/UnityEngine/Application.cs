// Stand-in for Unity's Application: platform and language from settings (GAME_PLATFORM,
// GAME_LANGUAGE), level loading from scene files, Quit.
using System;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor = 0, WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }

	public enum SystemLanguage { English = 10, Russian = 30 }

	public static class Application
	{
		public static RuntimePlatform platform = setting("GAME_PLATFORM", RuntimePlatform.Android);
		public static SystemLanguage systemLanguage = setting("GAME_LANGUAGE", SystemLanguage.English);
		/// Set by Quit; the host ends when it sees it.
		public static bool quitRequested;

		static T setting<T>(string name, T def) where T : struct
		{
			T v;
			return Enum.TryParse(Environment.GetEnvironmentVariable(name), true, out v) ? v : def;
		}

		/// The level loads over a few frames, at the end of one, as in Unity.
		public static AsyncOperation LoadLevelAsync(string name)
		{
			AsyncOperation op = new AsyncOperation();
			SceneLoader.request(name, op);
			return op;
		}
		public static AsyncOperation LoadLevelAsync(int index) { return LoadLevelAsync(SceneLoader.nameOf(index)); }
		public static void Quit() { quitRequested = true; }
	}

	/// Progress of a level loading over a few frames.
	public class AsyncOperation
	{
		public float progress { get; internal set; }
		public bool isDone { get; internal set; }
	}
}
