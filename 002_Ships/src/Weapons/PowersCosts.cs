/*
 * A serializable table of shot settings for every player power. Each power gets one WeaponSetup
 * with a main and an alternative ShotParams, giving the shot cost, base damage, delay between
 * shots, speed and extra stats.
 */
using System;
using UnityEngine;

namespace Weapons
{
    [Serializable]
    public class PowersCosts
    {
        [Serializable]
        public class WeaponSetup
        {
            public ShotParams mainMode;
            public ShotParams alternativeMode;
        }

        [Serializable]
        public class ShotParams
        {
            public int shotCost;
            public int baseDamage;
            public float timeBetweenShooting;
            public float speed;
            public Stats shotParameters;
        }

        public WeaponSetup Apparition;
        public WeaponSetup Communion;
        public WeaponSetup Condemnation;
        public WeaponSetup Exodus;
        public WeaponSetup Gehenna;
        public WeaponSetup Longinus;
        public WeaponSetup Parable;
        public WeaponSetup Piligrim;
        public WeaponSetup Purgatory;
        public WeaponSetup Schism;
        public WeaponSetup Thorns;
        public WeaponSetup Tithe;
    }
}
