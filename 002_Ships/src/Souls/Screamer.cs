/*
 * Soul subtype whose nested stat changer adds another stat's current value, scaled by a fixed
 * factor.
 */
using RoleSystem;

namespace Souls
{
    public class Screamer : Soul
    {
        public class DependedStatIncreaser : RoleSystem.IStatChanger
        {
            readonly float increaser;

            readonly Stat stat;

            public DependedStatIncreaser(Stat stat, float increment)
            {
                this.stat = stat;
                increaser = increment;
            }

            /// <summary>
            /// For example, a source stat of 40 and an increment of 0.25 add 10 to the value being
            /// changed.
            /// </summary>
            public void Change(ref float statValue)
            {
                statValue += stat._value * increaser;
            }
        }
    }
}
