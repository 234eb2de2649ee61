/*
 * A stat clamped to the range 0 to 9999999 after each recalculation. Dependents register through
 * AddDependency to learn of changes.
 */
using System;
using UnityEngine;

namespace RoleSystem
{
    public class PrimaryStat : Stat
    {
        public const int MaxOfPrimaryStat = 9999999;

        public PrimaryStat(string name, float baseStatValue) : base(name, baseStatValue, float.MaxValue)
        { }

        public override void RecalculateStat()
        {
            base.RecalculateStat();
            // The clamp is the effective cap, because the base maximum is float.MaxValue: a
            // computed -5 becomes 0, and 1e8 becomes 9999999.
            statValue = Mathf.Clamp(statValue, 0, MaxOfPrimaryStat);
        }

        public void AddDependency(Action dependedSetDirty)
        {
            setDirty += dependedSetDirty;
        }
    }
}
