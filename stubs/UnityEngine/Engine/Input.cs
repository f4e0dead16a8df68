// Stand-in for the Unity engine (UnityEngine): only the members this project calls.
// Input: keys held through EngineHost.HoldKey count for the frames asked; the axes follow Unity's default input
// settings (Horizontal/Vertical from the arrows and WASD, Mouse X/Y from the mouse's move); the mouse is where the
// host puts it; no touches.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32, Exclaim = 33, DoubleQuote = 34, Hash = 35,
		Dollar = 36, Ampersand = 38, Quote = 39, LeftParen = 40, RightParen = 41, Asterisk = 42, Plus = 43, Comma = 44, Minus = 45, Period = 46,
		Slash = 47, Alpha0 = 48, Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, Alpha4 = 52, Alpha5 = 53, Alpha6 = 54, Alpha7 = 55, Alpha8 = 56, Alpha9 = 57,
		Colon = 58, Semicolon = 59, Less = 60, Equals = 61, Greater = 62, Question = 63, At = 64, LeftBracket = 91, Backslash = 92,
		RightBracket = 93, Caret = 94, Underscore = 95, BackQuote = 96, A = 97, B = 98, C = 99, D = 100, E = 101, F = 102, G = 103, H = 104, I = 105,
		J = 106, K = 107, L = 108, M = 109, N = 110, O = 111, P = 112, Q = 113, R = 114, S = 115, T = 116, U = 117, V = 118, W = 119, X = 120,
		Y = 121, Z = 122, Delete = 127, Keypad0 = 256, Keypad1 = 257, Keypad2 = 258, Keypad3 = 259, Keypad4 = 260, Keypad5 = 261, Keypad6 = 262,
		Keypad7 = 263, Keypad8 = 264, Keypad9 = 265, KeypadPeriod = 266, KeypadDivide = 267, KeypadMultiply = 268, KeypadMinus = 269,
		KeypadPlus = 270, KeypadEnter = 271, KeypadEquals = 272, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Insert = 277,
		Home = 278, End = 279, PageUp = 280, PageDown = 281, F1 = 282, F2 = 283, F3 = 284, F4 = 285, F5 = 286, F6 = 287, F7 = 288, F8 = 289,
		F9 = 290, F10 = 291, F11 = 292, F12 = 293, F13 = 294, F14 = 295, F15 = 296, Numlock = 300, CapsLock = 301, ScrollLock = 302,
		RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306, RightAlt = 307, LeftAlt = 308, Mouse0 = 323, Mouse1 = 324,
		Mouse2 = 325, Mouse3 = 326, Mouse4 = 327, Mouse5 = 328, Mouse6 = 329
	}
	public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }
	public enum CursorLockMode { None = 0, Locked = 1, Confined = 2 }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public int tapCount { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		static Dictionary<KeyCode, int> s_Pending = new Dictionary<KeyCode, int>();
		static HashSet<KeyCode> s_Held = new HashSet<KeyCode>(), s_Previous = new HashSet<KeyCode>();
		static Vector3 s_Mouse, s_MouseNext, s_MouseDelta;
		static float s_Horizontal, s_Vertical;

		// The key is held during the next `frames` frames (a later hold of the same key lengthens it).
		internal static void Hold(KeyCode key, int frames)
		{
			int left;
			s_Pending.TryGetValue(key, out left);
			if (frames > left) s_Pending[key] = frames;
		}
		// The mouse moves to this screen point at the start of the next frame.
		internal static void MoveMouse(Vector2 position) { s_MouseNext = position; }
		// The mouse stands at this screen point at once, with no move (as a pointer put down there).
		internal static void PlaceMouse(Vector2 position) { s_Mouse = s_MouseNext = position; }
		internal static void BeginFrame()
		{
			HashSet<KeyCode> t = s_Previous; s_Previous = s_Held; s_Held = t; s_Held.Clear();
			foreach (KeyCode k in new List<KeyCode>(s_Pending.Keys))
			{
				s_Held.Add(k);
				if (--s_Pending[k] <= 0) s_Pending.Remove(k);
			}
			s_MouseDelta = s_MouseNext - s_Mouse;
			s_Mouse = s_MouseNext;
			s_Horizontal = Smooth(s_Horizontal, Raw(KeyCode.RightArrow, KeyCode.D, KeyCode.LeftArrow, KeyCode.A));
			s_Vertical = Smooth(s_Vertical, Raw(KeyCode.UpArrow, KeyCode.W, KeyCode.DownArrow, KeyCode.S));
		}
		internal static void Reset()
		{
			s_Pending.Clear(); s_Held.Clear(); s_Previous.Clear();
			s_Mouse = s_MouseNext = s_MouseDelta = Vector3.zero;
			s_Horizontal = s_Vertical = 0f;
		}

		static float Raw(KeyCode pos, KeyCode altPos, KeyCode neg, KeyCode altNeg)
		{
			return (GetKey(pos) || GetKey(altPos) ? 1f : 0f) - (GetKey(neg) || GetKey(altNeg) ? 1f : 0f);
		}
		// Unity's default key axes: sensitivity 3 towards the pressed side, gravity 3 back to 0, snap on reversal.
		static float Smooth(float value, float target)
		{
			if (target != 0f && value * target < 0f) value = 0f;
			float step = 3f * Time.unscaledDeltaTime;
			return target == 0f ? Mathf.MoveTowards(value, 0f, step) : Mathf.MoveTowards(value, target, step);
		}

		public static bool GetKey(KeyCode key) { return s_Held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return s_Held.Contains(key) && !s_Previous.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return !s_Held.Contains(key) && s_Previous.Contains(key); }
		public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }
		public static bool anyKey { get { return s_Held.Count > 0; } }
		public static bool anyKeyDown { get { foreach (KeyCode k in s_Held) if (!s_Previous.Contains(k)) return true; return false; } }
		// Mouse X/Y: the mouse's move this frame in pixels times the default sensitivity 0.1.
		public static float GetAxis(string axisName)
		{
			switch (axisName)
			{
				case "Horizontal": return s_Horizontal;
				case "Vertical": return s_Vertical;
				case "Mouse X": return s_MouseDelta.x * 0.1f;
				case "Mouse Y": return s_MouseDelta.y * 0.1f;
				default: return GetAxisRaw(axisName);
			}
		}
		public static float GetAxisRaw(string axisName)
		{
			switch (axisName)
			{
				case "Horizontal": return Raw(KeyCode.RightArrow, KeyCode.D, KeyCode.LeftArrow, KeyCode.A);
				case "Vertical": return Raw(KeyCode.UpArrow, KeyCode.W, KeyCode.DownArrow, KeyCode.S);
				case "Mouse X": return s_MouseDelta.x * 0.1f;
				case "Mouse Y": return s_MouseDelta.y * 0.1f;
				default: return 0f;
			}
		}
		// Unity's default "Jump" button is the space bar.
		public static bool GetButton(string buttonName) { return buttonName == "Jump" && GetKey(KeyCode.Space); }
		public static Vector3 mousePosition { get { return s_Mouse; } }
		public static int touchCount { get { return 0; } }
		public static Touch[] touches { get { return new Touch[0]; } }
		public static Touch GetTouch(int index) { throw new System.ArgumentException("Index out of bounds."); }
		public static bool touchSupported { get { return false; } }
	}

	public static class Cursor
	{
		public static bool visible { get; set; } = true;
		public static CursorLockMode lockState { get; set; }
	}
}
