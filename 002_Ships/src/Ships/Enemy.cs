/*
 * Drives a pooled enemy ship: colour, stats, health, status effects, firing permissions and how it
 * behaves when it bumps into other enemies. SetUp stores the colour, starts CreateRoleSys and
 * prepares the weapon and movement. Once CreateRoleSys sets isCreateRoleSystem, the AddComponent
 * and CheckHP coroutines can give the ship its health and check it. Start and OnObjectReuse build
 * the setNewCrystal handler chain that turns a colour change into sprites, state and a signal.
 * Destroy undoes the per-life state and marks the ship inPool, so that the next OnObjectReuse
 * rebuilds that chain.
 */
using UnityEngine;
using Settings;
using Weapons;
using System.Collections.Generic;
using System.Collections;
using System;
using TMPro;
using InControl;

namespace Ships
{
    public class Enemy : PoolObject
    {
        /// <summary>
        /// Sprite renderers whose sprites are swapped for the ship colour; each one is looked up by
        /// the game object name, the colour and the renderer's own name.
        /// </summary>
        [SerializeField]
        protected List<SpriteRenderer> meshList = new List<SpriteRenderer>();
        /// <summary>
        /// Colour-change chain: every handler appended here runs in order when it is invoked, so
        /// appending order decides the order of sprite swap, state update, signal and identity
        /// buff.
        /// </summary>
        public System.Action<EnemyColor> setNewCrystal = col => { };
        public Signal<EnemyColor> SetNewCrystalSignal = new Signal<EnemyColor>();
        public Signal<TakeDamageVO> TakeDamageSignal = new Signal<TakeDamageVO>();
        public Signal<TakeDamageVO> TakeDamageWithoutArmorSignal = new Signal<TakeDamageVO>();

        /// <summary>
        /// Movement components of ships that currently carry this ship's stayWhenHitAnotherEnemy
        /// modifier; they are released on collision exit and in Destroy.
        /// </summary>
        List<EnemyMovement> addedModifiers;
        public Signal<Enemy> destroySignal = new Signal<Enemy>();

        [Space(10)]
        public string explosionKey;
        public List<SpriteRenderer> MeshList => meshList;

        public HPBarEnemy hpBarEnemy;

        public HealthPoint healthPoint;
        public Transform hpBarPosition;

        public IIdentityBuff identityBuff;

        /// <summary>
        /// Starts true so the first CanFire call computes the cached value.
        /// </summary>
        private bool isCanFireDirty = true;
        public EnemyColor shipColor { get; private set; }

        protected List<Action> buffCloseConditions;
        private FireModes canFire;
        protected List<IEffectOnShip> effectsOnShip;
        /// <summary>
        /// Set by Destroy; OnObjectReuse only rebuilds per-life state when this is true.
        /// </summary>
        protected bool inPool;

        public bool isCreateRoleSystem;
        public RoleSystem.RoleSystemInstance roleSystem;
        private SpriteRenderer ship;

        protected List<IFIreModifier> shootModifiers;

        protected SpeedModifier stayWhenHitAnotherEnemy;
        public Weapon weapon;

        /// <summary>
        /// Keeps the given action in buffCloseConditions; the two later += build new delegates on
        /// the local parameter only.
        /// </summary>
        public void AddBuffCloseCondition(Action closeAction)
        {
            buffCloseConditions.Add(closeAction);
            closeAction += () => buffCloseConditions.Remove(closeAction);
            closeAction += () => closeAction = () => { };
        }

        /// <summary>
        /// First-life initialisation; OnObjectReuse repeats these steps for pooled reuse. The
        /// trailing setNewCrystal(shipColor) pushes the current colour through the freshly built
        /// chain so the sprites match it at once.
        /// </summary>
        protected virtual void Start()
        {
            GetComponent<Collider2D>().enabled = true;
            StartCoroutine(AddComponent());
            addedModifiers = new List<EnemyMovement>();
            StartCoroutine(UpdateCollisions());
            if (meshList.Count > 0)
            {
                foreach (var mesh in meshList)
                {
                    setNewCrystal += col => mesh.sprite = Common.manager.shipTextures.GetTexture(gameObject.name, col, mesh.name);
                }
            }
            setNewCrystal += col => shipColor = col;
            setNewCrystal += col => SetNewCrystalSignal.Dispatch(col);
            setNewCrystal(shipColor);
            StartCoroutine(CheckHP());
        }

        /// <summary>
        /// Runs once, one second after Start or reuse. If the role system is ready and health is at
        /// or below zero, it calls Unity's static Destroy on the GameObject rather than the pooled
        /// Destroy override.
        /// </summary>
        IEnumerator CheckHP()
        {
            yield return new WaitForSeconds(1f);
            if (healthPoint != null && healthPoint._healthPoints <= 0 && isCreateRoleSystem)
            {
                Destroy(gameObject);
            }
        }

        /// <summary>
        /// Polls every physics step until CreateRoleSys has finished. If no HealthPoint exists yet,
        /// it adds one, fills it from the Structure stat, binds the HP bar and exits. Otherwise the
        /// loop ends once a HealthPoint is present, and the code after it refills the existing
        /// component from Structure.
        /// </summary>
        protected virtual IEnumerator AddComponent()
        {
            do
            {
                yield return new WaitForFixedUpdate();
                if (isCreateRoleSystem)
                {
                    if (healthPoint == null)
                    {
                        healthPoint = gameObject.AddComponent<HealthPoint>();
                        healthPoint.SetHeathPointsUp(roleSystem.GetStat(RoleSystem.RoleSystemInstance.CalculatedStats.Structure));
                        hpBarEnemy.SetUp(healthPoint);
                        yield break;
                    }
                }
            } while (!isCreateRoleSystem || !healthPoint);
            healthPoint.SetHeathPointsUp(roleSystem.GetStat(RoleSystem.RoleSystemInstance.CalculatedStats.Structure));
            hpBarEnemy.SetUp(healthPoint);
        }

        /// <summary>
        /// Must run before the ship acts: CanFire, AddFireModifier, ClearShipState and the
        /// AddEffectToShip overloads use lists created here, and the collision handlers use
        /// stayWhenHitAnotherEnemy.
        /// </summary>
        public virtual void SetUp(EnemyMovement.ISpeedModifier speedChanger,
                                        RoleSystem.IStatChanger damageChanger,
                                        RoleSystem.IStatChanger healthChanger,
                                        RoleSystem.IStatChanger attackSpeedChanger,
                                        DroneSettings settings,
                                        SFXManager sfxManager,
                                        EnemyColor color)
        {

            shootModifiers = new List<IFIreModifier>();
            effectsOnShip = new List<IEffectOnShip>();

            buffCloseConditions = new List<Action>();

            canFire = FireModes.CanSimpleFire;

            // The drone type is the object name up to its first '(', so a name like X(Clone)
            // parses as X. Enum.Parse throws if no Drones member has that name.
            var currentSettings = settings.GetSettings((DroneSettings.Drones)Enum.Parse(typeof(DroneSettings.Drones), name.Split('(')[0]));
            shipColor = color;
            setNewCrystal(color);

            roleSystem = gameObject.GetComponent<RoleSystem.RoleSystemInstance>();

            // Unity cannot start a coroutine on an inactive object, so the role system is only
            // built when the ship is active.
            if (gameObject.activeSelf)
            {
                StartCoroutine(CreateRoleSys(currentSettings, damageChanger, healthChanger, attackSpeedChanger));
            }

            // The speed changer is registered only when this call creates the movement component;
            // an existing component keeps its modifiers.
            if (gameObject.GetComponent<EnemyMovement>() == null)
            {
                gameObject.AddComponent<EnemyMovement>();
                gameObject.GetComponent<EnemyMovement>().AddSpeedModifier(speedChanger);
            }

            // Value 0 is a placeholder; UpdateCollisions overwrites it each physics step with this
            // ship's own vertical speed.
            stayWhenHitAnotherEnemy = new SpeedModifier(0, gameObject);
            weapon = GetComponent<Weapon>();
            weapon.SetUp(currentSettings, sfxManager);
        }

        /// <summary>
        /// Builds the stat model and attaches the wave changers to Structure, Damage and ShootRate.
        /// It then waits until the end of the frame before setting isCreateRoleSystem, which is
        /// what AddComponent and CheckHP wait for. Finally it appends ColorIdentity to the colour
        /// chain and applies it to the current colour.
        /// </summary>
        protected IEnumerator CreateRoleSys(DroneSettings.Drone currentSettings,
                                        RoleSystem.IStatChanger damageChanger,
                                        RoleSystem.IStatChanger healthChanger,
                                        RoleSystem.IStatChanger attackSpeedChanger)
        {
            roleSystem.CreateRoleSystem(currentSettings.roleSettings, true);
            roleSystem.ShipStats[RoleSystem.RoleSystemInstance.CalculatedStats.Structure.ToString()].AddChanger(healthChanger);
            roleSystem.ShipStats[RoleSystem.RoleSystemInstance.CalculatedStats.Damage.ToString()].AddChanger(damageChanger);
            roleSystem.ShipStats[RoleSystem.RoleSystemInstance.CalculatedStats.ShootRate.ToString()].AddChanger(attackSpeedChanger);
            yield return new WaitForEndOfFrame();
            isCreateRoleSystem = true;
            setNewCrystal += col => ColorIdentity(col);
            ColorIdentity(shipColor);
        }

        /// <summary>
        /// Rebuilds the chain from an empty delegate, so the ColorIdentity handler appended by
        /// CreateRoleSys is dropped until CreateRoleSys runs again.
        /// </summary>
        public override void OnObjectReuse()
        {
            base.OnObjectReuse();
            if (inPool)
            {
                setNewCrystal = col => { };
                GetComponent<Collider2D>().enabled = true;
                StartCoroutine(AddComponent());
                addedModifiers = new List<EnemyMovement>();
                StartCoroutine(UpdateCollisions());
                if (meshList.Count > 0)
                {
                    foreach (var mesh in meshList)
                    {
                        setNewCrystal += col => mesh.sprite = Common.manager.shipTextures.GetTexture(gameObject.name, col, mesh.name);
                    }
                }
                setNewCrystal += col => shipColor = col;
                setNewCrystal += col => SetNewCrystalSignal.Dispatch(col);
                setNewCrystal(shipColor);
                StartCoroutine(CheckHP());
            }
        }

        /// <summary>
        /// Removes the current identity buff before applying the buff for the new colour, so at
        /// most one of these buffs is applied by this method at a time. Colours without a case only
        /// remove the current buff, and the field keeps referring to it.
        /// </summary>
        public virtual void ColorIdentity(EnemyColor color)
        {
            switch (color)
            {
                case EnemyColor.red:
                    if (identityBuff != null) identityBuff.Remove(this);
                    identityBuff = new RedIdentityBuff();
                    identityBuff.Apply(this);
                    break;

                case EnemyColor.blue:
                    if (identityBuff != null) identityBuff.Remove(this);
                    identityBuff = new BlueIdentityBuff();
                    identityBuff.Apply(this);
                    break;

                case EnemyColor.yellow:
                    if (identityBuff != null) identityBuff.Remove(this);
                    identityBuff = new YellowIdentityBuff();
                    identityBuff.Apply(this);
                    break;

                case EnemyColor.green:
                    if (identityBuff != null) identityBuff.Remove(this);
                    identityBuff = new GreenIdentityBuff();
                    identityBuff.Apply(this);
                    break;

                default:
                    if (identityBuff != null) identityBuff.Remove(this);
                    break;
            }
        }

        /// <summary>
        /// Teardown order: drop movement, release the slowdown placed on other ships, stop all
        /// effects, then stop the coroutines (UpdateCollisions, effect timers, CheckHP). Only after
        /// that does the base pool release run, and listeners of destroySignal see a ship already
        /// marked inPool.
        /// </summary>
        public override void Destroy()
        {
            Destroy(GetComponent<EnemyMovement>());
            foreach (EnemyMovement ship in addedModifiers)
            {
                RemoveModifier(ship);
            }
            ClearShipState();
            StopAllCoroutines();
            base.Destroy();
            inPool = true;
            destroySignal.Dispatch(this);
        }

        public void ClearShipState()
        {
            // Takes entries from the front until the list is empty; null entries are dropped
            // without a StopEffect call.
            while (effectsOnShip.Count > 0)
            {
                if (effectsOnShip[0] != null)
                    effectsOnShip[0].StopEffect(false);
                effectsOnShip.RemoveAt(0);
            }
        }

        public bool IsEffectOnList(string name)
        {
            // Matches by the effect's name, so any active effect sharing that name counts as
            // present.
            return effectsOnShip.Find(ef => ef.effect.name == name) != null;
        }

        public void AddEffectToShip(IEffectOnShip effect, float duration, Vector3? position = null)
        {
            position = position ?? transform.position;
            effectsOnShip.Add(effect);
            // StartEffect receives the duration argument, but the removal timer below uses
            // effect.duration as read after StartEffect.
            effect.StartEffect(position.Value, duration, transform);
            StartCoroutine(ExpiredEffect(effect, effect.duration));
        }

        public void AddEffectToShip(IEffectOnShip effect, Vector3? position = null)
        {
            position = position ?? transform.position;
            effectsOnShip.Add(effect);
            effect.StartEffect(position.Value, transform);
            StartCoroutine(ExpiredEffect(effect, effect.duration));
        }

        /// <summary>
        /// The effect stays until condition(obj) returns true; WaitUntil checks it once per frame.
        /// </summary>
        public void AddEffectToShip<T>(IEffectOnShip effect, Predicate<T> condition, T obj, Vector3? position = null)
        {
            position = position ?? transform.position;
            effectsOnShip.Add(effect);
            effect.StartEffect(position.Value, transform);
            StartCoroutine(ConditionEffect(effect, condition, obj));
        }

        IEnumerator ExpiredEffect(IEffectOnShip effect, float duration)
        {
            yield return new WaitForSeconds(duration);
            effectsOnShip.Remove(effect);
            effect.StopEffect(false);
        }

        IEnumerator ConditionEffect<T>(IEffectOnShip effect, Predicate<T> condition, T obj)
        {
            yield return new WaitUntil(() => condition(obj));
            effectsOnShip.Remove(effect);
            effect.StopEffect(false);
        }

        protected virtual void OnTriggerEnter2D(Collider2D other)
        {
            if (Combat.EnemyHitSmthSignal != null)
            {
                Combat.EnemyHitSmthSignal.Dispatch(this, other.gameObject);
            }
        }

        /// <summary>
        /// For a same-layer ship above this one whose collider spans this ship's x position, this
        /// ship's modifier is added to that ship's movement. Example: the other ship is at x=1.2
        /// with an extents.x of 0.5, and this ship is at x=1.0; |1.0-1.2|=0.2 ≤ 0.5, so the upper
        /// ship gets the modifier.
        /// </summary>
        protected virtual void OnCollisionEnter2D(Collision2D collision)
        {
            if (Combat.OnEnemiesCollision != null)
            {
                Combat.OnEnemiesCollision.Dispatch(gameObject, collision.gameObject);
                EnemyCollisionVO vo = new EnemyCollisionVO(gameObject, collision.gameObject);
                Combat.OnEnemiesCollisionSignal.Dispatch(vo);
                if (collision.gameObject.layer == gameObject.layer &&
                    collision.transform.position.y > transform.position.y)
                {
                    if (Mathf.Abs(transform.position.x - collision.transform.position.x) <= collision.collider.bounds.extents.x)
                    {
                        EnemyMovement enemy = collision.gameObject.GetComponent<EnemyMovement>();
                        if (enemy != null)
                        {
                            enemy.AddSpeedModifier(stayWhenHitAnotherEnemy);
                            addedModifiers.Add(enemy);
                        }
                    }
                }
            }
        }

        protected virtual void OnCollisionExit2D(Collision2D collision)
        {
            // Only modifiers this ship placed are removed, so contacts that never passed the entry
            // checks are ignored.
            if (collision.gameObject.layer == gameObject.layer)
            {
                var movement = collision.gameObject.GetComponent<EnemyMovement>();
                if (addedModifiers.Contains(movement))
                {
                    RemoveModifier(movement);
                    addedModifiers.Remove(movement);
                }
            }
        }

        /// <summary>
        /// Each physics step copies this ship's current vertical speed into the shared modifier and
        /// recalculates every held ship. Because the modifier sets y outright, the ship above moves
        /// vertically no faster than the one it sits on.
        /// </summary>
        protected virtual IEnumerator UpdateCollisions()
        {
            var thisMov = GetComponent<EnemyMovement>();
            while (true)
            {
                yield return new WaitForFixedUpdate();
                foreach (var col in addedModifiers)
                {
                    if (col != null && stayWhenHitAnotherEnemy != null && thisMov != null)
                    {
                        stayWhenHitAnotherEnemy.value = thisMov.speedValue.y;
                        col._Recalculate();
                    }
                }
            }
        }

        private void RemoveModifier(EnemyMovement other)
        {
            other.RemoveSpeedModifier(stayWhenHitAnotherEnemy);
        }

        public void AddFireModifier(IFIreModifier mod)
        {
            isCanFireDirty = true;
            shootModifiers.Add(mod);
        }

        /// <summary>
        /// Starts from both permissions (CanSimpleFire|CanSpecialFire = 3) and ANDs in every
        /// modifier's result. Example: one modifier returning CanSimpleFire gives 3 &amp; 1 = 1, so
        /// only simple fire is allowed. Any modifier returning CannotFire gives 0. The result is
        /// cached until a modifier is added or removed.
        /// </summary>
        public FireModes CanFire()
        {
            if (isCanFireDirty)
            {
                canFire = FireModes.CanSimpleFire | FireModes.CanSpecialFire;

                foreach (var item in shootModifiers)
                {
                    canFire &= item.Modify();
                }

                isCanFireDirty = false;
            }

            return canFire;
        }

        public void RemoveFireModifier(IFIreModifier mod)
        {
            isCanFireDirty = true;
            shootModifiers.Remove(mod);
        }

        public virtual bool TakeDamage(TakeDamageVO vo)
        {
            TakeDamageSignal.Dispatch(vo);
            // Listeners do the actual damage handling; the caller gets vo.fire as read after
            // dispatch.
            return vo.fire;
        }

        public virtual bool TakeDamageWithoutArmor(TakeDamageVO vo)
        {
            TakeDamageWithoutArmorSignal.Dispatch(vo);
            return vo.fire;
        }

        /// <summary>
        /// Used as bit flags although not marked [Flags]: CannotFire = 0, CanSimpleFire = 1,
        /// CanSpecialFire = 2.
        /// </summary>
        public enum FireModes
        {
            CannotFire,
            CanSimpleFire,
            CanSpecialFire
        }

        protected class SpeedModifier : EnemyMovement.ISpeedModifier
        {
            public GameObject provider;
            public float value;

            public SpeedModifier(float value, GameObject provider)
            {
                this.value = value;
                this.provider = provider;
            }

            /// <summary>
            /// Replaces the y component with value and keeps x and z from earlier modifiers.
            /// </summary>
            public Vector3 Modify(Vector3 current)
            {
                var result = current;
                result.y = value;

                return result;
            }

            /// <summary>
            /// Equality depends only on the providing GameObject, so RemoveSpeedModifier removes
            /// this ship's entry even through a different SpeedModifier instance.
            /// </summary>
            public override bool Equals(object obj)
            {
                return (obj is SpeedModifier) && ((SpeedModifier)obj).provider == provider;
            }

            public override int GetHashCode()
            {
                return base.GetHashCode();
            }
        }
    }
}
