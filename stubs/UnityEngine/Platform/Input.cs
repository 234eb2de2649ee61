// Stand-in for UnityEngine.Input (the legacy input manager): keyboard, mouse-button and mouse-position
// state set by the host between frames. The frame loop calls NextFrame at the start of every frame; a
// frame sees the state as it was then, and GetKeyDown/GetKeyUp report the changes made since the
// frame before, for that one frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		// Unity's default sensitivity of the mouse axes (Mouse X, Mouse Y, Mouse ScrollWheel).
		const float MouseSensitivity = 0.1f;

		// As the host left them; what changed since the current frame started.
		static readonly HashSet<KeyCode> s_Held = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> s_Pressed = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> s_Released = new HashSet<KeyCode>();
		static Dictionary<string, float> s_PendingAxes = new Dictionary<string, float>();
		static Vector3 s_MousePosition;

		// What the current frame sees.
		static HashSet<KeyCode> s_FrameHeld = new HashSet<KeyCode>();
		static HashSet<KeyCode> s_FrameDown = new HashSet<KeyCode>();
		static HashSet<KeyCode> s_FrameUp = new HashSet<KeyCode>();
		static Dictionary<string, float> s_FrameAxes = new Dictionary<string, float>();
		static Vector3 s_FrameStartMouse;
		static Vector2 s_MouseDelta;

		static readonly Dictionary<string, KeyCode> s_KeyNames = KeyNames();

		// ---- Host side (stand-in only) ----

		/// <summary>Presses (down) or releases a key or mouse button (KeyCode.Mouse0..6); seen from the next frame on.</summary>
		public static void SetKey(KeyCode key, bool down)
		{
			if (key == KeyCode.None)
				return;
			if (down ? s_Held.Add(key) : s_Held.Remove(key))
				(down ? s_Pressed : s_Released).Add(key);
		}

		public static void SetMouseButton(int button, bool down) { SetKey(MouseKey(button), down); }

		/// <summary>Moves the pointer to a screen position in pixels (origin bottom left).</summary>
		public static void SetMousePosition(Vector3 position) { s_MousePosition = new Vector3(position.x, position.y, 0f); }

		/// <summary>Gives the named axis this value for the next frame only (a scroll-wheel notch is 0.1 on "Mouse ScrollWheel").</summary>
		public static void SetAxis(string axisName, float value)
		{
			ComputeAxis(axisName);
			s_PendingAxes[axisName] = value;
		}

		/// <summary>Starts a frame: takes the state the host left, and the changes since the last frame.</summary>
		public static void NextFrame()
		{
			s_FrameHeld = new HashSet<KeyCode>(s_Held);
			s_FrameDown = new HashSet<KeyCode>(s_Pressed);
			s_FrameUp = new HashSet<KeyCode>(s_Released);
			s_Pressed.Clear();
			s_Released.Clear();
			s_MouseDelta = s_MousePosition - s_FrameStartMouse;
			s_FrameStartMouse = s_MousePosition;
			s_FrameAxes = s_PendingAxes;
			s_PendingAxes = new Dictionary<string, float>();
		}

		// ---- Unity API ----

		public static bool GetKey(KeyCode key) { return Contains(s_FrameHeld, key); }
		public static bool GetKeyDown(KeyCode key) { return Contains(s_FrameDown, key); }
		public static bool GetKeyUp(KeyCode key) { return Contains(s_FrameUp, key); }

		public static bool GetKey(string name) { return GetKey(KeyFromName(name)); }
		public static bool GetKeyDown(string name) { return GetKeyDown(KeyFromName(name)); }
		public static bool GetKeyUp(string name) { return GetKeyUp(KeyFromName(name)); }

		public static bool GetMouseButton(int button) { return GetKey(MouseKey(button)); }
		public static bool GetMouseButtonDown(int button) { return GetKeyDown(MouseKey(button)); }
		public static bool GetMouseButtonUp(int button) { return GetKeyUp(MouseKey(button)); }

		/// <summary>The pointer in pixels; a locked cursor stays at the centre of the view.</summary>
		public static Vector3 mousePosition
		{
			get
			{
				if (Cursor.lockState == CursorLockMode.Locked)
					return new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
				return s_MousePosition;
			}
		}

		/// <summary>
		/// The axes of Unity's default input settings and the ones this game defines ("Shift",
		/// "mouse x", "mouse y"). Key axes give -1, 0 or 1 (no smoothing); mouse axes the movement
		/// since the last frame times the sensitivity. Any other name throws, as in Unity.
		/// </summary>
		public static float GetAxis(string axisName)
		{
			float value;
			if (axisName != null && s_FrameAxes.TryGetValue(axisName, out value))
				return value;
			return ComputeAxis(axisName);
		}

		static float ComputeAxis(string axisName)
		{
			switch (axisName)
			{
				case "Horizontal": return KeyAxis(KeyCode.LeftArrow, KeyCode.A, KeyCode.RightArrow, KeyCode.D);
				case "Vertical": return KeyAxis(KeyCode.DownArrow, KeyCode.S, KeyCode.UpArrow, KeyCode.W);
				case "Shift": return KeyAxis(KeyCode.None, KeyCode.None, KeyCode.LeftShift, KeyCode.RightShift);
				case "Mouse X":
				case "mouse x": return s_MouseDelta.x * MouseSensitivity;
				case "Mouse Y":
				case "mouse y": return s_MouseDelta.y * MouseSensitivity;
				case "Mouse ScrollWheel": return 0f;
			}
			throw new ArgumentException("Input Axis " + axisName + " is not setup.\n To change the input settings use: Edit -> Project Settings -> Input");
		}

		static float KeyAxis(KeyCode negative, KeyCode altNegative, KeyCode positive, KeyCode altPositive)
		{
			float value = 0f;
			if (GetKey(positive) || GetKey(altPositive))
				value += 1f;
			if (GetKey(negative) || GetKey(altNegative))
				value -= 1f;
			return value;
		}

		// JoystickButtonN is button N of any joystick.
		static bool Contains(HashSet<KeyCode> keys, KeyCode key)
		{
			if (keys.Contains(key))
				return true;
			int button = key - KeyCode.JoystickButton0;
			if (button < 0 || button >= 20)
				return false;
			for (int joystick = 0; joystick < 8; joystick++)
				if (keys.Contains(KeyCode.Joystick1Button0 + joystick * 20 + button))
					return true;
			return false;
		}

		static KeyCode MouseKey(int button)
		{
			return button >= 0 && button <= 6 ? KeyCode.Mouse0 + button : KeyCode.None;
		}

		static KeyCode KeyFromName(string name)
		{
			KeyCode key;
			if (name != null && s_KeyNames.TryGetValue(name.ToLowerInvariant(), out key))
				return key;
			throw new ArgumentException("Input Key named: " + name + " is unknown");
		}

		// Unity's key names: "a", "1", "[1]", "up", "left shift", "f1", "mouse 0", "joystick 1 button 0"...
		static Dictionary<string, KeyCode> KeyNames()
		{
			Dictionary<string, KeyCode> names = new Dictionary<string, KeyCode>();
			foreach (KeyCode key in Enum.GetValues(typeof(KeyCode)))
				if ((int)key > 32 && (int)key < 127)
					names[((char)(int)key).ToString()] = key;
			string[] named =
			{
				"backspace", "tab", "clear", "return", "pause", "escape", "space", "delete",
				"[.]", "[/]", "[*]", "[-]", "[+]", "enter", "[equals]", "equals",
				"up", "down", "right", "left", "insert", "home", "end", "page up", "page down",
				"numlock", "caps lock", "scroll lock", "right shift", "left shift", "right ctrl", "left ctrl",
				"right alt", "left alt", "right cmd", "left cmd", "left windows", "right windows",
				"alt gr", "help", "print screen", "sys req", "break", "menu"
			};
			KeyCode[] codes =
			{
				KeyCode.Backspace, KeyCode.Tab, KeyCode.Clear, KeyCode.Return, KeyCode.Pause, KeyCode.Escape, KeyCode.Space, KeyCode.Delete,
				KeyCode.KeypadPeriod, KeyCode.KeypadDivide, KeyCode.KeypadMultiply, KeyCode.KeypadMinus, KeyCode.KeypadPlus, KeyCode.KeypadEnter, KeyCode.KeypadEquals, KeyCode.KeypadEquals,
				KeyCode.UpArrow, KeyCode.DownArrow, KeyCode.RightArrow, KeyCode.LeftArrow, KeyCode.Insert, KeyCode.Home, KeyCode.End, KeyCode.PageUp, KeyCode.PageDown,
				KeyCode.Numlock, KeyCode.CapsLock, KeyCode.ScrollLock, KeyCode.RightShift, KeyCode.LeftShift, KeyCode.RightControl, KeyCode.LeftControl,
				KeyCode.RightAlt, KeyCode.LeftAlt, KeyCode.RightCommand, KeyCode.LeftCommand, KeyCode.LeftWindows, KeyCode.RightWindows,
				KeyCode.AltGr, KeyCode.Help, KeyCode.Print, KeyCode.SysReq, KeyCode.Break, KeyCode.Menu
			};
			for (int i = 0; i < named.Length; i++)
				names[named[i]] = codes[i];
			for (int i = 0; i < 10; i++)
				names["[" + i + "]"] = KeyCode.Keypad0 + i;
			for (int i = 1; i <= 15; i++)
				names["f" + i] = KeyCode.F1 + (i - 1);
			for (int i = 0; i <= 6; i++)
				names["mouse " + i] = KeyCode.Mouse0 + i;
			for (int i = 0; i < 20; i++)
			{
				names["joystick button " + i] = KeyCode.JoystickButton0 + i;
				for (int joystick = 1; joystick <= 8; joystick++)
					names["joystick " + joystick + " button " + i] = KeyCode.Joystick1Button0 + (joystick - 1) * 20 + i;
			}
			return names;
		}
	}
}
