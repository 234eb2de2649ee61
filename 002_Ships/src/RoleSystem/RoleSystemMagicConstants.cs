/*
 * Serialized tuning for how each primary stat feeds the calculated stats, with one Modifier per
 * primary stat.
 */
using UnityEngine;

namespace RoleSystem
{
    [System.Serializable]
    public class RoleSystemMagicConstants
    {
        [Tooltip("Множитель для acumen в долях")]
        public Modifier acumenModifier;

        [Tooltip("Модификатор для ardor")]
        public Modifier ardorModifier;

        [Tooltip("Модификатор для poise")]
        public Modifier poiseModifier;

        [Tooltip("Pride Modifier")]
        public Modifier prideModifier;

        [Tooltip("Множитель для splendor в долях")]
        public Modifier splendorModifier;

        [Tooltip("Множитель для transcendence в долях")]
        public Modifier transcendenceModifier;

        [System.Serializable]
        public struct Modifier
        {
            public float value;
            public float additionalValue;
            public bool isMultiply;
            public bool isMultiplyAdditional;
        }
    }
}
