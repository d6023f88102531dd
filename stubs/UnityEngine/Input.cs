// Stand-in for the Unity engine: keyboard and mouse input, set by EngineHost instead of a device.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0,
		Backspace = 8,
		Tab = 9,
		Return = 13,
		Escape = 27,
		Space = 32,
		Comma = 44,
		Minus = 45,
		Period = 46,
		Slash = 47,
		Alpha0 = 48,
		Alpha1,
		Alpha2,
		Alpha3,
		Alpha4,
		Alpha5,
		Alpha6,
		Alpha7,
		Alpha8,
		Alpha9,
		A = 97,
		B,
		C,
		D,
		E,
		F,
		G,
		H,
		I,
		J,
		K,
		L,
		M,
		N,
		O,
		P,
		Q,
		R,
		S,
		T,
		U,
		V,
		W,
		X,
		Y,
		Z,
		Delete = 127,
		Keypad0 = 256,
		Keypad1,
		Keypad2,
		Keypad3,
		Keypad4,
		Keypad5,
		Keypad6,
		Keypad7,
		Keypad8,
		Keypad9,
		KeypadPeriod,
		KeypadDivide,
		KeypadMultiply,
		KeypadMinus,
		KeypadPlus,
		KeypadEnter,
		UpArrow = 273,
		DownArrow,
		RightArrow,
		LeftArrow,
		Insert,
		Home,
		End,
		PageUp,
		PageDown,
		F1,
		F2,
		F3,
		F4,
		F5,
		F6,
		F7,
		F8,
		F9,
		F10,
		F11,
		F12,
		RightShift = 303,
		LeftShift,
		RightControl,
		LeftControl,
		RightAlt,
		LeftAlt,
		Mouse0 = 323,
		Mouse1,
		Mouse2,
		Mouse3,
		Mouse4,
		Mouse5,
		Mouse6
	}

	public static class Input
	{
		internal struct KeyEvent
		{
			public KeyCode key;
			public bool down;
		}

		// The key and mouse-button transitions of the current frame, in order.
		internal static List<KeyEvent> frameEvents = new List<KeyEvent>();

		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> wentDown = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> wentUp = new HashSet<KeyCode>();
		static string typed = "";
		static Vector3 mouse = Vector3.zero;

		public static Vector3 mousePosition
		{
			get
			{
				return mouse;
			}
		}

		public static bool anyKey
		{
			get
			{
				return held.Count > 0;
			}
		}

		public static string inputString
		{
			get
			{
				return typed;
			}
		}

		public static bool GetKey(KeyCode key)
		{
			return held.Contains(key);
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return wentDown.Contains(key);
		}

		public static bool GetKeyUp(KeyCode key)
		{
			return wentUp.Contains(key);
		}

		public static bool GetMouseButton(int button)
		{
			return GetKey(KeyCode.Mouse0 + button);
		}

		public static bool GetMouseButtonDown(int button)
		{
			return GetKeyDown(KeyCode.Mouse0 + button);
		}

		// No axes are set up: every axis rests at 0.
		public static float GetAxis(string axisName)
		{
			return 0f;
		}

		internal static void Press(KeyCode key)
		{
			// Pressing a key adds no character to inputString in this stub, where text only
			// arrives through Type; Unity also puts the typed character there.
			if (held.Add(key))
			{
				wentDown.Add(key);
				frameEvents.Add(new KeyEvent { key = key, down = true });
			}
		}

		internal static void Release(KeyCode key)
		{
			if (held.Remove(key))
			{
				wentUp.Add(key);
				frameEvents.Add(new KeyEvent { key = key, down = false });
			}
		}

		internal static void MoveMouse(float x, float y)
		{
			mouse = new Vector3(x, y, 0f);
		}

		internal static void Type(string text)
		{
			typed += text;
		}

		internal static void EndFrame()
		{
			wentDown.Clear();
			wentUp.Clear();
			frameEvents.Clear();
			typed = "";
		}

		internal static void Reset()
		{
			EndFrame();
			held.Clear();
			mouse = Vector3.zero;
		}
	}
}
