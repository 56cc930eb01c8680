// Stand-in for Unity's engine API: Input (keys, buttons, mouse and touches fed by the host through StandIn).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public int tapCount { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum KeyCode
	{
		None, Backspace, Tab, Return, Escape, Space, Delete, UpArrow, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
		Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		F1, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
		RightShift, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt, Mouse0, Mouse1, Mouse2, Menu
	}

	// Held states as the host sets them, and the frame's view of them with its down and up edges.
	internal class Held<T>
	{
		internal HashSet<T> held = new HashSet<T>(), release = new HashSet<T>(), now = new HashSet<T>(), before = new HashSet<T>();
		internal void Set(T key, bool down) { if (down) held.Add(key); else held.Remove(key); }
		internal void Press(T key) { held.Add(key); release.Add(key); }
		internal void BeginFrame()
		{
			before = now;
			now = new HashSet<T>(held);
			held.ExceptWith(release);
			release.Clear();
		}
		internal bool Get(T key) { return now.Contains(key); }
		internal bool Down(T key) { return now.Contains(key) && !before.Contains(key); }
		internal bool Up(T key) { return !now.Contains(key) && before.Contains(key); }
	}

	public static class Input
	{
		internal static Held<KeyCode> keys = new Held<KeyCode>();
		internal static Held<string> buttons = new Held<string>();
		internal static List<Touch> touchList = new List<Touch>();
		internal static Vector3 mouse;

		internal static void BeginFrame()
		{
			keys.BeginFrame();
			buttons.BeginFrame();
		}
		internal static void Reset()
		{
			keys = new Held<KeyCode>();
			buttons = new Held<string>();
			touchList.Clear();
			mouse = Vector3.zero;
		}

		public static bool GetKey(KeyCode key) { return keys.Get(key); }
		public static bool GetKeyDown(KeyCode key) { return keys.Down(key); }
		public static bool GetKeyUp(KeyCode key) { return keys.Up(key); }
		public static bool GetButton(string name) { return buttons.Get(name); }
		public static bool GetButtonDown(string name) { return buttons.Down(name); }
		public static bool GetButtonUp(string name) { return buttons.Up(name); }

		/// <summary>
		/// Values jump straight to -1, 0 or 1 from arrow or WASD keys with no smoothing, and any
		/// other axis name gives 0; Unity smooths by its Input Manager settings and throws for an
		/// axis not defined there.
		/// </summary>
		public static float GetAxis(string name)
		{
			if (name == "Horizontal")
				return (GetKey(KeyCode.RightArrow) || GetKey(KeyCode.D) ? 1 : 0) - (GetKey(KeyCode.LeftArrow) || GetKey(KeyCode.A) ? 1 : 0);
			if (name == "Vertical")
				return (GetKey(KeyCode.UpArrow) || GetKey(KeyCode.W) ? 1 : 0) - (GetKey(KeyCode.DownArrow) || GetKey(KeyCode.S) ? 1 : 0);
			return 0;
		}

		public static Vector3 mousePosition { get { return mouse; } }
		public static int touchCount { get { return touchList.Count; } }
		public static Touch GetTouch(int index) { return touchList[index]; }
		public static Touch[] touches { get { return touchList.ToArray(); } }
		public static Vector3 acceleration { get { return Vector3.zero; } }
		public static bool multiTouchEnabled { get; set; } = true;
	}
}
