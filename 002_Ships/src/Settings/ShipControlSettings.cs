/*
 * Stores the keyboard, mouse-button and gamepad bindings for each ship command in a Create-menu
 * asset, with one ControlKey per command. More than one such asset can exist. One flagged isMain
 * publishes itself through the static Instance when Unity enables it, so other code can reach
 * those bindings without a direct reference.
 */
using System.Collections.Generic;
using InControl;
using UnityEngine;

namespace Settings
{
    [CreateAssetMenu]
    public class ShipControlSettings : ScriptableObject
    {
        public enum MouseAxis
        {
            None,
            MouseScrollWheelUp,
            MouseScrollWheelDown
        }

        public enum GamepadAxis
        {
            None,
            DPadUp,
            DPadLeft,
            DPadDown,
            DPadRight,
            LeftStickUp,
            LeftStickDown,
            LeftStickRight,
            LeftStickLeft,
            RightStickUp,
            RightStickDown,
            RightStickRight,
            RightStickLeft,
            LeftTrigger,
            RightTrigger
        }

        /// <summary>
        /// Set only in OnEnable: it stays null until an asset with isMain is enabled, and if
        /// several are flagged the last one enabled wins.
        /// </summary>
        public static ShipControlSettings Instance;

        public bool isMain;

        [Space] [Header("Movement")] public ControlKey movingLeft;
        public ControlKey movingRight;

        [Space] [Header("Powers")] public ControlKey rightMainPower;
        public ControlKey rightAlterPower;
        public ControlKey rightPower;

        public ControlKey leftMainPower;
        public ControlKey leftAlterPower;
        public ControlKey leftPower;

        public ControlKey switchPowerToMain;
        public ControlKey switchPowerToAlter;

        [Space] [Header("Additional systems")] public ControlKey soulFire;

        public ControlKey secondSpellFire;
        public ControlKey switchGUI;
        public ControlKey switchPause;
        public ControlKey slowMo;
        public ControlKey menu;

        /// <summary>
        /// OnEnable runs when Unity loads or enables the asset, so Instance is available only after
        /// that point.
        /// </summary>
        private void OnEnable()
        {
            if (isMain)
                Instance = this;
        }

        [System.Serializable]
        public class ControlKey
        {
            /// <summary>
            /// Each list starts empty rather than null, so a command with no binding of a kind
            /// simply has an empty list.
            /// </summary>
            public List<Key> keys = new List<Key>();
            public List<Mouse> mouse = new List<Mouse>();
            public List<InputControlType> device = new List<InputControlType>();
        }
    }
}
