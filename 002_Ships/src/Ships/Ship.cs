using System;
using System.Collections.Generic;
using Acts;
using Dominions;
using Souls;
using Thrones;
using UnityEngine;
using Weapons;

namespace Ships
{
    /// <summary>
    /// The player ship: its equipment slots, the flags that block its controls and equipment, its
    /// debuffs and the signals ShipMediator and the equipment listen to. CreateShipMediator fills
    /// the slots and adds HealthPoint, Energy and Spirit when the ship is built.
    /// </summary>
    public class Ship : PoolObject
    {
        public Throne fighter;
        public Dominion shield;
        public Dominion secondShield;
        public Power firstGun;
        public Power secondGun;
        public Soul spell;
        public Soul secondSpell;
        public IAct tactic;
        public IAct secondTactic;

        /// <summary>
        /// Per-equipment block flags, keyed by the equipment's type name (powers add "Main" and
        /// "Alter"); each mediator adds its own keys when it sets up.
        /// </summary>
        public Dictionary<string, bool> blockEquipment = new Dictionary<string, bool>();
        public bool blockMovementController;
        public bool blockAttackController;

        public Animator animFighter;
        public RoleSystem.RoleSystemSettings roleSystemSettings = new RoleSystem.RoleSystemSettings();

        /// <summary>
        /// Share of a rammed enemy's remaining health that the ship takes as damage.
        /// </summary>
        public float damageForSmash;

        public Dictionary<HUDManager.BuffsAndDebuffsComponents, HUDComponentStruct> timings =
            new Dictionary<HUDManager.BuffsAndDebuffsComponents, HUDComponentStruct>();
        public List<Debuff> debuffs = new List<Debuff>();
        /// <summary>
        /// How many applications of each stacking debuff are running.
        /// </summary>
        public Dictionary<HUDManager.BuffsAndDebuffsComponents, int> debuffsCount =
            new Dictionary<HUDManager.BuffsAndDebuffsComponents, int>();
        public Effect debuffEffect;

        /// <summary>
        /// Applies a debuff: each listener gets the debuff, whether it overwhelms a running one and
        /// its time, and hands the time on to the next; Fire returns the final time.
        /// </summary>
        public DebuffChain AddDebuff = new DebuffChain();
        public Action<Debuff> CancelDebuff = debuff => { };

        public int ressurectionTimes;
        /// <summary>
        /// What follows the ship's death, run once by Destroy: by default the battle is lost;
        /// RecoverShipCommand puts a recovery here.
        /// </summary>
        public Action ressurectAction = () => Combat.LoseSignal.Dispatch();

        public Signal<Collider2D> CollisionTriggerEnemySignal = new Signal<Collider2D>();
        public Signal<Collider2D> CollisionTriggerEnterEnemyProjectileSignal = new Signal<Collider2D>();
        public Signal DestroyShipSignal = new Signal();
        public Signal ConcreteDestroySignal = new Signal();
        public Signal<int> RessurectShipSignal = new Signal<int>();
        public Signal<Func<Debuff, bool, float, float>> ChangeBaseDebuffMethodSignal = new Signal<Func<Debuff, bool, float, float>>();
        public Signal<AddDebuffVO> AddDebuffSignal = new Signal<AddDebuffVO>();
        public Signal<AddBuffVO> AddBuffTimeSignal = new Signal<AddBuffVO>();

        private HealthPoint _healthPoint;
        private Energy _energy;

        public HealthPoint healthPoint
        {
            get
            {
                if (_healthPoint == null)
                    _healthPoint = GetComponent<HealthPoint>();
                return _healthPoint;
            }
        }

        public Energy energy
        {
            get
            {
                if (_energy == null)
                    _energy = GetComponent<Energy>();
                return _energy;
            }
        }

        /// <summary>
        /// Enemy projectiles go to ShipMediator through CollisionTriggerEnterEnemyProjectileSignal,
        /// rammed enemies through CollisionTriggerEnemySignal.
        /// </summary>
        private void OnTriggerEnter2D(Collider2D other)
        {
            if (other.GetComponent<EnemyProjectile>() != null)
            {
                CollisionTriggerEnterEnemyProjectileSignal.Dispatch(other);
            }
            else if (other.GetComponent<Enemy>() != null)
            {
                CollisionTriggerEnemySignal.Dispatch(other);
            }
        }

        /// <summary>
        /// The ship's death: DestroyShipSignal ends its debuffs and blows it up, the ship goes back
        /// to the pool, then ressurectAction runs. ShipMediator clears ressurectAction on
        /// DestroyShipSignal, so it is read first and runs once per death.
        /// </summary>
        public override void Destroy()
        {
            Action afterDeath = ressurectAction;
            DestroyShipSignal.Dispatch();
            base.Destroy();
            if (afterDeath != null)
                afterDeath();
        }
    }
}
