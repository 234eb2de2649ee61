/*
 * Changes a stat by a value read fresh from a delegate each time it is applied, either adding that
 * value or scaling the stat by one plus it.
 */
using System;
using UnityEngine;

namespace RoleSystem
{
    internal class DynamicStatChanger : IStatChanger
    {
        public Stat depended { get; private set; }

        private readonly Func<float, float> changer;
        private readonly Func<float> increment;

        public DynamicStatChanger(Func<float> share, bool isMultiply = false)
        {
            increment = share;
            if (isMultiply)
                changer += Multiply;
            else
                changer += Summ;
        }

        public void Change(ref float stat)
        {
            stat = changer(stat);
        }

        float Multiply(float stat)
        {
            // With increment 0.2 and stat 50 this gives 60; Summ mode would give 50.2.
            stat = (1f + increment()) * stat;
            return stat;
        }

        private float Summ(float stat)
        {
            return stat + increment();
        }
    }
}
