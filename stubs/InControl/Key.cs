// Stand-in for InControl.Key: the keyboard keys a binding can name, their stored numbers, the engine
// KeyCodes each one reads, and the names the controls screen shows.
//
// The numbers are the ones saved bindings store (see PlayerActionSet.cs). They were worked out from the
// game's default bindings (Controls.defaultString); how sure each group is:
//   36..61  A..Z          sure: movingLeft 36 = A and movingRight 39 = D (WASD-style strafing, beside the
//                         arrows 83/84), and the other defaults fall on letters in alphabetical order:
//                         soulFire 40 E, switchPowerToAlter 41 F (the game's "F" signal), leftMainPower
//                         45 J, leftAlterPower 46 K, rightMainPower 47 L, secondSpellFire 52 Q,
//                         switchGUI 53 R.
//   13      Escape        sure: the menu action (Escape is the game's menu key everywhere else).
//   76      Space         sure: switchPause (the game's pause signal is named "Space").
//   83, 84  Left/Right    sure: the second bindings of movingLeft and movingRight.
//   85, 86  Up/Down       guess: the other two arrows next to them.
//   70      Semicolon     fairly sure: rightAlterPower, the key after J K L on the home row.
//   62..75                fairly sure as a group: exactly the 14 main-block keys between the letters and
//                         Space, in physical row order (` - = Backspace / Tab [ ] \ / ; ' Return /
//                         , . /), which puts Semicolon at 70; the order of the others is a guess.
//   77..82                guess: the six keys of the navigation block, in its order.
//   8       LeftControl   fairly sure: slowMo (the game also has a LeftControl key signal).
//   1..12                 guess: the generic modifiers (either side) then the left ones then the
//                         right ones, which puts LeftControl at 8.
//   14..35                guess: 22 numbers between Escape and A, taken as F1..F12 then 0..9.
//   87 and up             no evidence: chosen here for the remaining keys the engine knows.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace InControl
{
	public enum Key
	{
		None = 0,
		Shift = 1, Alt = 2, Command = 3, Control = 4,
		LeftShift = 5, LeftAlt = 6, LeftCommand = 7, LeftControl = 8,
		RightShift = 9, RightAlt = 10, RightCommand = 11, RightControl = 12,
		Escape = 13,
		F1 = 14, F2 = 15, F3 = 16, F4 = 17, F5 = 18, F6 = 19, F7 = 20, F8 = 21, F9 = 22, F10 = 23, F11 = 24, F12 = 25,
		Key0 = 26, Key1 = 27, Key2 = 28, Key3 = 29, Key4 = 30, Key5 = 31, Key6 = 32, Key7 = 33, Key8 = 34, Key9 = 35,
		A = 36, B = 37, C = 38, D = 39, E = 40, F = 41, G = 42, H = 43, I = 44, J = 45, K = 46, L = 47, M = 48,
		N = 49, O = 50, P = 51, Q = 52, R = 53, S = 54, T = 55, U = 56, V = 57, W = 58, X = 59, Y = 60, Z = 61,
		Backquote = 62, Minus = 63, Equals = 64, Backspace = 65, Tab = 66, LeftBracket = 67, RightBracket = 68,
		Backslash = 69, Semicolon = 70, Quote = 71, Return = 72, Comma = 73, Period = 74, Slash = 75,
		Space = 76,
		Insert = 77, Delete = 78, Home = 79, End = 80, PageUp = 81, PageDown = 82,
		LeftArrow = 83, RightArrow = 84, UpArrow = 85, DownArrow = 86,
		Pad0 = 87, Pad1 = 88, Pad2 = 89, Pad3 = 90, Pad4 = 91, Pad5 = 92, Pad6 = 93, Pad7 = 94, Pad8 = 95, Pad9 = 96,
		PadDivide = 97, PadMultiply = 98, PadMinus = 99, PadPlus = 100, PadEnter = 101, PadPeriod = 102, PadEquals = 103,
		Clear = 104, Numlock = 105, CapsLock = 106, ScrollLock = 107, Pause = 108, PrintScreen = 109, Menu = 110, AltGr = 111,
		F13 = 112, F14 = 113, F15 = 114
	}

	static class KeyInfo
	{
		static readonly Dictionary<Key, KeyCode[]> s_Codes = BuildCodes();
		static readonly List<Key> s_AllKeys = SortedKeys();

		/// <summary>The modifiers, which a listen without IncludeModifiersAsFirstClassKeys only takes with another key.</summary>
		internal static bool IsModifier(Key key)
		{
			return key >= Key.Shift && key <= Key.RightControl || key == Key.AltGr;
		}

		/// <summary>The generic modifiers stand for either side; a listen records the side pressed instead.</summary>
		internal static bool IsGeneric(Key key)
		{
			return key >= Key.Shift && key <= Key.Control;
		}

		/// <summary>Held this frame, or pressed since the last one (a press and release between two frames still counts once).</summary>
		internal static bool IsActive(Key key)
		{
			KeyCode[] codes;
			if (!s_Codes.TryGetValue(key, out codes))
				return false;
			foreach (KeyCode code in codes)
				if (Input.GetKey(code) || Input.GetKeyDown(code))
					return true;
			return false;
		}

		internal static bool WentDown(Key key)
		{
			KeyCode[] codes;
			if (!s_Codes.TryGetValue(key, out codes))
				return false;
			foreach (KeyCode code in codes)
				if (Input.GetKeyDown(code))
					return true;
			return false;
		}

		/// <summary>Every key the engine can press, in the order of their numbers.</summary>
		internal static IEnumerable<Key> AllKeys { get { return s_AllKeys; } }

		static List<Key> SortedKeys()
		{
			List<Key> keys = new List<Key>(s_Codes.Keys);
			keys.Sort();
			return keys;
		}

		/// <summary>"A", "1", "F1", "Space", "Left Control", "Page Up", "Pad 0"...; a number not in the enum shows as itself.</summary>
		internal static string Name(Key key)
		{
			string name = key.ToString();
			if (name.Length == 4 && name.StartsWith("Key") && char.IsDigit(name[3]))
				return name.Substring(3);
			return SplitWords(name);
		}

		/// <summary>Puts a space where a lower-case letter meets a capital or a digit: "LeftControl" -> "Left Control".</summary>
		internal static string SplitWords(string name)
		{
			StringBuilder text = new StringBuilder();
			for (int i = 0; i < name.Length; i++)
			{
				if (i > 0 && char.IsLower(name[i - 1]) && (char.IsUpper(name[i]) || char.IsDigit(name[i])))
					text.Append(' ');
				text.Append(name[i]);
			}
			return text.ToString();
		}

		static Dictionary<Key, KeyCode[]> BuildCodes()
		{
			Dictionary<Key, KeyCode[]> codes = new Dictionary<Key, KeyCode[]>();
			codes[Key.Shift] = new[] { KeyCode.LeftShift, KeyCode.RightShift };
			codes[Key.Alt] = new[] { KeyCode.LeftAlt, KeyCode.RightAlt };
			codes[Key.Command] = new[] { KeyCode.LeftCommand, KeyCode.RightCommand, KeyCode.LeftWindows, KeyCode.RightWindows };
			codes[Key.Control] = new[] { KeyCode.LeftControl, KeyCode.RightControl };
			codes[Key.LeftShift] = new[] { KeyCode.LeftShift };
			codes[Key.LeftAlt] = new[] { KeyCode.LeftAlt };
			codes[Key.LeftCommand] = new[] { KeyCode.LeftCommand, KeyCode.LeftWindows };
			codes[Key.LeftControl] = new[] { KeyCode.LeftControl };
			codes[Key.RightShift] = new[] { KeyCode.RightShift };
			codes[Key.RightAlt] = new[] { KeyCode.RightAlt };
			codes[Key.RightCommand] = new[] { KeyCode.RightCommand, KeyCode.RightWindows };
			codes[Key.RightControl] = new[] { KeyCode.RightControl };
			codes[Key.Escape] = new[] { KeyCode.Escape };
			for (int i = 0; i < 12; i++)
				codes[Key.F1 + i] = new[] { KeyCode.F1 + i };
			for (int i = 0; i < 10; i++)
				codes[Key.Key0 + i] = new[] { KeyCode.Alpha0 + i };
			for (int i = 0; i < 26; i++)
				codes[Key.A + i] = new[] { KeyCode.A + i };
			Key[] keys =
			{
				Key.Backquote, Key.Minus, Key.Equals, Key.Backspace, Key.Tab, Key.LeftBracket, Key.RightBracket,
				Key.Backslash, Key.Semicolon, Key.Quote, Key.Return, Key.Comma, Key.Period, Key.Slash, Key.Space,
				Key.Insert, Key.Delete, Key.Home, Key.End, Key.PageUp, Key.PageDown,
				Key.LeftArrow, Key.RightArrow, Key.UpArrow, Key.DownArrow,
				Key.PadDivide, Key.PadMultiply, Key.PadMinus, Key.PadPlus, Key.PadEnter, Key.PadPeriod, Key.PadEquals,
				Key.Clear, Key.Numlock, Key.CapsLock, Key.ScrollLock, Key.Pause, Key.PrintScreen, Key.Menu, Key.AltGr
			};
			KeyCode[] keyCodes =
			{
				KeyCode.BackQuote, KeyCode.Minus, KeyCode.Equals, KeyCode.Backspace, KeyCode.Tab, KeyCode.LeftBracket, KeyCode.RightBracket,
				KeyCode.Backslash, KeyCode.Semicolon, KeyCode.Quote, KeyCode.Return, KeyCode.Comma, KeyCode.Period, KeyCode.Slash, KeyCode.Space,
				KeyCode.Insert, KeyCode.Delete, KeyCode.Home, KeyCode.End, KeyCode.PageUp, KeyCode.PageDown,
				KeyCode.LeftArrow, KeyCode.RightArrow, KeyCode.UpArrow, KeyCode.DownArrow,
				KeyCode.KeypadDivide, KeyCode.KeypadMultiply, KeyCode.KeypadMinus, KeyCode.KeypadPlus, KeyCode.KeypadEnter, KeyCode.KeypadPeriod, KeyCode.KeypadEquals,
				KeyCode.Clear, KeyCode.Numlock, KeyCode.CapsLock, KeyCode.ScrollLock, KeyCode.Pause, KeyCode.Print, KeyCode.Menu, KeyCode.AltGr
			};
			for (int i = 0; i < keys.Length; i++)
				codes[keys[i]] = new[] { keyCodes[i] };
			for (int i = 0; i < 10; i++)
				codes[Key.Pad0 + i] = new[] { KeyCode.Keypad0 + i };
			for (int i = 0; i < 3; i++)
				codes[Key.F13 + i] = new[] { KeyCode.F13 + i };
			return codes;
		}
	}
}
