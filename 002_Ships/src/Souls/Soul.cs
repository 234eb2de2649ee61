/*
 * Abstract pooled base for soul spells, holding the ship, role system, formation, sound and stat
 * references they share. SetUp only forwards its flag on SetUpSignal for listeners to act on.
 */
using static Combat;
using Ships;
using UnityEngine;
using RoleSystem;

namespace Souls
{
    public abstract class Soul: PoolObject
    {
        public RoleSystemInstance roleSystem;
        public Ship ship;

        public EnemyFormationView enemyFormation;
        public SFXManager.SoulsSFX sfxArray;

        public bool isSpellUseStructure;
        public bool isInitMediator;
        public Stat countdownTime;
        public Stat soulDamage;
        public float decreaseCurrentCoundown;

        public bool isFirstSpell = true;
        public float spellMultyCount = 1;

        /// <summary>
        /// Overwrites the stored amount rather than subtracting from it.
        /// </summary>
        public void DecreaseCurrentCoundown(float value)
        {
            decreaseCurrentCoundown = value;
        }

        public Signal<bool> SetUpSignal = new Signal<bool>();
        public void SetUp(bool isFirstSoul)
        {
            SetUpSignal.Dispatch(isFirstSoul);
        }
    }
}
