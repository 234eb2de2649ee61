// Stand-in for InControl.Mouse: the mouse buttons, wheel and movement directions a binding can name,
// read from the engine's Input.
//
// Stored numbers (see PlayerActionSet.cs), from the game's default bindings:
//   1 LeftButton, 2 RightButton   sure: leftPower and rightPower (left and right fire).
//   8, 9 the wheel                fairly sure: switchPowerToMain has both, and the game toggles the same
//                                 power on either; 8 = up is a guess (the game's own MouseAxis enum also
//                                 lists up before down).
//   3 MiddleButton                guess: the third button after the first two.
//   4..7 the movement directions  guess: the four numbers between the buttons and the wheel.
//   10..13 the extra buttons      no evidence: chosen here.
using UnityEngine;

namespace InControl
{
	public enum Mouse
	{
		None = 0,
		LeftButton = 1,
		RightButton = 2,
		MiddleButton = 3,
		NegativeX = 4,
		PositiveX = 5,
		NegativeY = 6,
		PositiveY = 7,
		PositiveScrollWheel = 8,
		NegativeScrollWheel = 9,
		Button4 = 10,
		Button5 = 11,
		Button6 = 12,
		Button7 = 13
	}

	static class MouseInfo
	{
		internal static readonly Mouse[] Buttons =
		{
			Mouse.LeftButton, Mouse.RightButton, Mouse.MiddleButton, Mouse.Button4, Mouse.Button5, Mouse.Button6, Mouse.Button7
		};

		/// <summary>A button counts 1 while held (or pressed since the last frame); the wheel and movement count their amount in that direction, at most 1.</summary>
		internal static float Value(Mouse control)
		{
			switch (control)
			{
				case Mouse.NegativeX: return Clamp(-Input.GetAxis("mouse x"));
				case Mouse.PositiveX: return Clamp(Input.GetAxis("mouse x"));
				case Mouse.NegativeY: return Clamp(-Input.GetAxis("mouse y"));
				case Mouse.PositiveY: return Clamp(Input.GetAxis("mouse y"));
				case Mouse.PositiveScrollWheel: return Clamp(Input.GetAxis("Mouse ScrollWheel"));
				case Mouse.NegativeScrollWheel: return Clamp(-Input.GetAxis("Mouse ScrollWheel"));
			}
			KeyCode code = Code(control);
			if (code == KeyCode.None)
				return 0f;
			return Input.GetKey(code) || Input.GetKeyDown(code) ? 1f : 0f;
		}

		internal static bool WentDown(Mouse button)
		{
			KeyCode code = Code(button);
			return code != KeyCode.None && Input.GetKeyDown(code);
		}

		static KeyCode Code(Mouse button)
		{
			switch (button)
			{
				case Mouse.LeftButton: return KeyCode.Mouse0;
				case Mouse.RightButton: return KeyCode.Mouse1;
				case Mouse.MiddleButton: return KeyCode.Mouse2;
				case Mouse.Button4: return KeyCode.Mouse3;
				case Mouse.Button5: return KeyCode.Mouse4;
				case Mouse.Button6: return KeyCode.Mouse5;
				case Mouse.Button7: return KeyCode.Mouse6;
			}
			return KeyCode.None;
		}

		static float Clamp(float value)
		{
			return Mathf.Clamp01(value);
		}

		internal static string Name(Mouse control)
		{
			switch (control)
			{
				case Mouse.LeftButton: return "Left Mouse Button";
				case Mouse.RightButton: return "Right Mouse Button";
				case Mouse.MiddleButton: return "Middle Mouse Button";
				case Mouse.NegativeX: return "Mouse Left";
				case Mouse.PositiveX: return "Mouse Right";
				case Mouse.NegativeY: return "Mouse Down";
				case Mouse.PositiveY: return "Mouse Up";
				case Mouse.PositiveScrollWheel: return "Mouse Wheel Up";
				case Mouse.NegativeScrollWheel: return "Mouse Wheel Down";
				case Mouse.Button4: return "Mouse Button 4";
				case Mouse.Button5: return "Mouse Button 5";
				case Mouse.Button6: return "Mouse Button 6";
				case Mouse.Button7: return "Mouse Button 7";
			}
			return "Mouse " + (int)control;
		}
	}
}
