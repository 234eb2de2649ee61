/*
 * A named stat whose value is its base passed in order through a list of changers, with the result
 * cached until the list changes. Reading _value recalculates only when dirty, raises a negative
 * result to zero and caps it at maxStatValue.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace RoleSystem
{
    public class Stat
    {
        protected float baseStatValue;
        public string name;
        protected Action setDirty;
        protected float statValue;
        protected float maxStatValue;
        protected List<IStatChanger> changes = new List<IStatChanger>();
        protected bool isDirty = true;

        public Stat(string name, float baseStatValue, float maxStatValue = float.MaxValue)
        {
            this.name = name;
            this.baseStatValue = baseStatValue;
            this.maxStatValue = maxStatValue;
            setDirty += () => isDirty = true;
        }

        public float _value
        {
            get
            {
                if (isDirty)
                    RecalculateStat();
                if (statValue > maxStatValue)
                    return maxStatValue;
                return statValue;
            }
        }

        public void AddChanger(IStatChanger changer)
        {
            changes.Add(changer);
            setDirty();
        }

        /// <summary>
        /// Inserted at index 0 so it runs before every existing changer. Order matters because
        /// adding and multiplying don't commute: base 10 with +5 then x2 gives 30, but x2 then +5
        /// gives 25.
        /// </summary>
        public void AddChangerOnTop(IStatChanger changer)
        {
            changes.Insert(0, changer);
            setDirty();
        }

        public void RemoveChanger(IStatChanger changer)
        {
            changes.Remove(changer);
            setDirty();
        }

        public virtual void RecalculateStat()
        {
            try
            {

                statValue = baseStatValue;
                foreach (var change in changes)
                {
                    // Null entries in the list are skipped.
                    if (change != null)
                        change.Change(ref statValue);
                }
                if (statValue < 0f)
                    statValue = 0;
                isDirty = false;
            }
            catch(Exception e)
            {
                Debug.Log(name + " : " + e);
            }
        }
    }
}
