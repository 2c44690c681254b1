// Stand-in for Unity's Time: a clock the player loop advances by a fixed step each frame.
namespace UnityEngine
{
	public static class Time
	{
		public static float step = 1f / 30f;
		public static float time { get; private set; }
		public static float deltaTime { get { return step * timeScale; } }
		public static float timeScale = 1f;
		internal static void advance() { time += deltaTime; }
	}
}
