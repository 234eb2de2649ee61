/*
 * A stat built from changers. The constructor attaches each changer, and for a StatChanger whose
 * depended stat is a PrimaryStat, it subscribes SetDirty. That way a change raised by the primary
 * stat marks this stat for recalculation. The changers array must be non-null.
 */
using UnityEngine;

namespace RoleSystem
{
    public class CalculatedStat : Stat
    {
        public CalculatedStat(string name, float baseStatValue, IStatChanger[] changers, float maxValue = float.MaxValue) : base(name, baseStatValue, maxValue)
        {
            foreach (var item in changers)
            {
                AddChanger(item);
                var changer = item as StatChanger;

                if (changer != null)
                {
                    var depended = changer.depended;

                    // Any other dependency type is attached as a changer but never marks this stat
                    // dirty.
                    if (depended is PrimaryStat)
                        (depended as PrimaryStat).AddDependency(SetDirty);
                }
            }
        }
        void SetDirty()
        {
            isDirty = true;
        }
    }
}
