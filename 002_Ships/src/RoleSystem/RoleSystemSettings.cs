/*
 * Serialized starting values for a ship's stats: the six primary stats and the base values of the
 * calculated stats. AddStat raises a primary stat by name.
 */
using System;
using UnityEngine;

namespace RoleSystem
{
    [Serializable]
    public class RoleSystemSettings
    {
        public int acumen;
        public int ardor;
        public int armor;
        public int blast;
        public int damage;
        public int debuffTimeReduce;
        public int energy;
        public int poise;
        [Space(20)]
        public int pride;
        public int regen;
        public int spirit;
        public int spiritRestore;
        public int splendor;
        public int structure;
        public int transcendence;
        /// <summary>
        /// shootRate is the only float here and becomes ShootRate's base.
        /// </summary>
        public float shootRate;

        /// <summary>
        /// name must match a PrimaryStats member name exactly, such as "Pride"; any other name, a
        /// calculated stat name included, changes nothing. count may be negative, which lowers the
        /// stat. Stats already built copied these ints, so a change shows only in a later
        /// CreateRoleSystem call.
        /// </summary>
        public void AddStat(string name, int count)
        {
            if (RoleSystemInstance.PrimaryStats.Pride.ToString() == name)
            {
                pride += count;
                return;
            }
            if (RoleSystemInstance.PrimaryStats.Ardor.ToString() == name)
            {
                ardor += count;
                return;
            }
            if (RoleSystemInstance.PrimaryStats.Splendor.ToString() == name)
            {
                splendor += count;
                return;
            }
            if (RoleSystemInstance.PrimaryStats.Poise.ToString() == name)
            {
                poise += count;
                return;
            }
            if (RoleSystemInstance.PrimaryStats.Acumen.ToString() == name)
            {
                acumen += count;
                return;
            }
            if (RoleSystemInstance.PrimaryStats.Transcendence.ToString() == name)
            {
                transcendence += count;
                return;
            }
        }
    }
}
