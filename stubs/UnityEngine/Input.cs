// Stand-in for Unity's Input: the touches, mouse and keys the host feeds for the coming frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { None = 0, Escape = 27, E = 101, LeftControl = 306, Mouse0 = 323 }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public float deltaTime;
		public TouchPhase phase;
	}

	public static class Input
	{
		static readonly List<Touch> touches = new List<Touch>();
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), prevKeys = new HashSet<KeyCode>();
		static bool mouse, prevMouse;

		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static Vector3 mousePosition { get; private set; }
		public static bool GetMouseButton(int button) { return button == 0 && mouse; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouse && !prevMouse; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && !mouse && prevMouse; }
		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key) && !prevKeys.Contains(key); }

		/// Host: the state of the first finger (and the mouse, which follows it) for the next frame;
		/// touching false lifts it.
		public static void feedTouch(bool touching, TouchPhase phase, Vector2 pos)
		{
			Vector2 last = touches.Count > 0 ? touches[0].position : pos;
			touches.Clear();
			if (touching || phase == TouchPhase.Ended)
				touches.Add(new Touch { position = pos, deltaPosition = pos - last, deltaTime = Time.deltaTime, phase = phase });
			mouse = touching;
			mousePosition = new Vector3(pos.x, pos.y, 0);
		}
		/// Host: holds or releases a key for the next frames.
		public static void feedKey(KeyCode key, bool down) { if (down) keys.Add(key); else keys.Remove(key); }
		/// Called after each frame: a touch that began or ended is gone, one that moved stands still.
		internal static void endFrame()
		{
			prevMouse = mouse;
			prevKeys.Clear(); prevKeys.UnionWith(keys);
			for (int i = touches.Count - 1; i >= 0; i--)
			{
				Touch t = touches[i];
				if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) { touches.RemoveAt(i); continue; }
				t.phase = TouchPhase.Stationary; t.deltaPosition = Vector2.zero;
				touches[i] = t;
			}
		}
	}
}
