/*
 * StatChanger either adds share times count or scales by (1+share) raised to count. count is fixed
 * or is read from another stat each time the changer is applied. SimpleStatMultilier multiplies by
 * a constant.
 */
using System;
using UnityEngine;

namespace RoleSystem
{
    public class StatChanger : IStatChanger
    {
        public Stat depended { get; private set; }

        private readonly Func<float, float> changer;
        private readonly float increment;
        private float count;

        /// <summary>
        /// count is fixed here, so this changer applies a constant; Summ adds share*count, and with
        /// count 0 it changes nothing. Left out, count is 1, so share is applied once.
        /// </summary>
        public StatChanger(float share, bool isMultiply = false, int count = 1)
        {
            this.count = count;
            increment = share;
            if (isMultiply)
                changer += Multiply;
            else
                changer += Summ;
        }

        public StatChanger(RoleSystemMagicConstants.Modifier modifier, Stat depended, bool isAdditionalValue = false)
        {
            if (isAdditionalValue)
                increment = modifier.additionalValue;
            else
                increment = modifier.value;
            this.depended = depended;
            // The first handler refreshes count from the dependent stat and returns 0. A multicast
            // Func returns only the last handler's result and passes every handler the same
            // argument, so that 0 is dropped and the second handler still gets the original stat.
            changer += (float flo) => { UpdateCount(); return 0; };
            if (!isAdditionalValue && modifier.isMultiply || isAdditionalValue &&
                modifier.isMultiplyAdditional)
                changer += Multiply;
            else
                changer += Summ;
        }

        public void Change(ref float stat)
        {
            stat = changer(stat);
        }

        private void UpdateCount()
        {
            count = depended._value;
        }

        float Multiply(float stat)
        {
            if (count != 0)
            {
                // Increment 0.1 and count 3 scale by 1.1^3 = 1.331, turning 100 into 133.1; count
                // 0 leaves the stat unchanged.
                stat = (float)Math.Pow(1 + increment, count) * stat;
            }
            return stat;
        }

        private float Summ(float stat)
        {
            // Increment 2 and count 4 add 8.
            return stat + (increment * count);
        }
    }

    /// <summary>
    /// Here increment is the whole factor, so 1.5 turns 10 into 15.
    /// </summary>
    public class SimpleStatMultilier : IStatChanger
    {
        private readonly float increment;

        public SimpleStatMultilier(float increment)
        {
            this.increment = increment;
        }

        public void Change(ref float statValue)
        {
            statValue = (statValue * increment);
        }
    }
}
