// Stand-in for InControl.InputControlType: the gamepad controls a device binding can name. No gamepad
// is emulated: the buttons Unity numbers on a joystick (KeyCode.JoystickButtonN, Xbox layout as on
// Windows: 0 A, 1 B, 2 X, 3 Y, 4 LB, 5 RB, 6 Back, 7 Start, 8 and 9 the stick clicks) are read from
// Input when the host presses them; sticks, d-pad and triggers are axes Input does not have and stay 0.
//
// Stored numbers (see PlayerActionSet.cs), from the game's default gamepad bindings:
//   13 DPadLeft, 14 DPadRight    fairly sure: movingLeft and movingRight.
//   11 DPadUp, 12 DPadDown       fairly sure: the two numbers before them (leftPower, leftAlterPower).
//   15..18 triggers and bumpers  guess: slowMo 15, switchGUI 16, soulFire 17, secondSpellFire 18 are
//                                shoulder controls by their pairing; which pair is which is a guess.
//   19..22 Action1..Action4      fairly sure as face buttons (rightAlterPower 20, leftMainPower 21,
//                                rightMainPower 22); their order is a guess.
//   100 Back, 101 Start          guess: switchPause and menu, a separate block of system buttons.
//   1..10 the sticks             guess: two sticks of four directions and a click before the d-pad.
using UnityEngine;

namespace InControl
{
	public enum InputControlType
	{
		None = 0,
		LeftStickUp = 1, LeftStickDown = 2, LeftStickLeft = 3, LeftStickRight = 4, LeftStickButton = 5,
		RightStickUp = 6, RightStickDown = 7, RightStickLeft = 8, RightStickRight = 9, RightStickButton = 10,
		DPadUp = 11, DPadDown = 12, DPadLeft = 13, DPadRight = 14,
		LeftTrigger = 15, RightTrigger = 16, LeftBumper = 17, RightBumper = 18,
		Action1 = 19, Action2 = 20, Action3 = 21, Action4 = 22,
		Back = 100, Start = 101
	}

	static class DeviceInfo
	{
		internal static readonly InputControlType[] Buttons =
		{
			InputControlType.Action1, InputControlType.Action2, InputControlType.Action3, InputControlType.Action4,
			InputControlType.LeftBumper, InputControlType.RightBumper, InputControlType.Back, InputControlType.Start,
			InputControlType.LeftStickButton, InputControlType.RightStickButton
		};

		internal static KeyCode Code(InputControlType control)
		{
			int index = System.Array.IndexOf(Buttons, control);
			return index < 0 ? KeyCode.None : KeyCode.JoystickButton0 + index;
		}

		internal static float Value(InputControlType control)
		{
			KeyCode code = Code(control);
			return code != KeyCode.None && (Input.GetKey(code) || Input.GetKeyDown(code)) ? 1f : 0f;
		}

		internal static bool WentDown(InputControlType control)
		{
			KeyCode code = Code(control);
			return code != KeyCode.None && Input.GetKeyDown(code);
		}
	}
}
