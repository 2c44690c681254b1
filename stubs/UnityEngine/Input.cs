// Stand-in for Unity's Input: the touches, mouse and keys the host feeds for the coming frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { None = 0, Escape = 27, E = 101, LeftControl = 306 }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		static readonly List<Touch> touches = new List<Touch>();
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static bool mouse;

		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static Vector3 mousePosition { get; private set; }
		public static bool GetMouseButton(int button) { return button == 0 && mouse; }
		public static bool GetKey(KeyCode key) { return keys.Contains(key); }

		/// Host: the state of the first finger (and the mouse, which follows it) for the next frame;
		/// touching false lifts it.
		public static void feedTouch(bool touching, TouchPhase phase, Vector2 pos)
		{
			touches.Clear();
			if (touching || phase == TouchPhase.Ended) touches.Add(new Touch { position = pos, phase = phase });
			mouse = touching;
			mousePosition = new Vector3(pos.x, pos.y, 0);
		}
		/// Host: holds or releases a key for the next frames.
		public static void feedKey(KeyCode key, bool down) { if (down) keys.Add(key); else keys.Remove(key); }
		/// Called after each frame: a touch that began or ended is gone, one that moved stands still.
		internal static void endFrame()
		{
			for (int i = touches.Count - 1; i >= 0; i--)
			{
				Touch t = touches[i];
				if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) { touches.RemoveAt(i); continue; }
				t.phase = TouchPhase.Stationary;
				touches[i] = t;
			}
		}
	}
}
