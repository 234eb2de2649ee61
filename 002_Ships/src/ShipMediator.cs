/*
 * Wires a player ship into combat: subscribes to the ship's signals on Start and drops them on
 * destroy, places the ship under the starfield, and handles debuffs, collisions, death and
 * resurrection. Debuffs go through view.AddDebuff, whose handlers each take and return the
 * duration: a reduction by the DebuffTimeReduce stat, applying the debuff with a timed cancel,
 * recording it in view.debuffs, and updating its HUD timing. Collisions with enemies and enemy
 * projectiles let the shields act first, then route damage through the damage manager's signals.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Achievements;
using DG.Tweening;
using Ships;
using UnityEngine;
using Debug = UnityEngine.Debug;
using Object = UnityEngine.Object;


public class ShipMediator : MonoBehaviour
{
    protected Ship view;

    /// <summary>
    /// True until the first non-boss enemy collision; it limits the no-damage achievement to that
    /// collision.
    /// </summary>
    private bool firstDamage = true;

    /// <summary>
    /// Start and OnDestroy bracket registration, so each listener added in OnRegister is removed
    /// again in OnRemove.
    /// </summary>
    private void Start()
    {
        view = GetComponent<Ship>();
        OnRegister();
    }

    private void OnDestroy()
    {
        OnRemove();
    }

    public virtual void OnRegister()
    {
        view.CollisionTriggerEnemySignal.AddListener(OnCollisionEnterEnemy);
        view.CollisionTriggerEnterEnemyProjectileSignal.AddListener(OnCollisionEnterEnemyProjectile);
        view.DestroyShipSignal.AddListener(DestroyShip);
        view.RessurectShipSignal.AddListener(RessurectShip);
        view.ChangeBaseDebuffMethodSignal.AddListener(ChangeBaseDebuffMethod);
        view.AddDebuffSignal.AddListener(AddDebuff);
        view.ConcreteDestroySignal.AddListener(Destroy);
        Combat.PlayerRestoreSpiritSignal.AddListener(OnRestoreSpirit);

        // Runs after all listeners are attached.
        StartRegister();
    }

    public virtual void OnRemove()
    {
        view.CollisionTriggerEnemySignal.RemoveListener(OnCollisionEnterEnemy);
        view.CollisionTriggerEnterEnemyProjectileSignal.RemoveListener(OnCollisionEnterEnemyProjectile);
        view.DestroyShipSignal.RemoveListener(DestroyShip);
        view.RessurectShipSignal.RemoveListener(RessurectShip);
        view.ChangeBaseDebuffMethodSignal.RemoveListener(ChangeBaseDebuffMethod);
        view.AddDebuffSignal.RemoveListener(AddDebuff);
        view.ConcreteDestroySignal.RemoveListener(Destroy);
        Combat.PlayerRestoreSpiritSignal.RemoveListener(OnRestoreSpirit);
    }

    /// <summary>
    /// Parents the ship under the starfield controller at local (0, -5, 0) and sets up the debuff
    /// handlers. A new timings dictionary replaces any earlier one, and CancelDebuff both cancels
    /// the debuff on the ship and removes it from view.debuffs.
    /// </summary>
    void StartRegister()
    {
        var parent = FindObjectOfType<StarfieldMainController>().transform;

        transform.parent = parent;

        view.transform.localPosition = new Vector3(0,-5,0);

        view.timings = new Dictionary<HUDManager.BuffsAndDebuffsComponents, HUDComponentStruct>();

        view.AddDebuff.Listen(_AddDebuff);
        view.AddDebuff.Listen((Debuff deb, bool flag, float time) =>
        {
            view.debuffs.Add(deb);
            return time;
        });

        view.AddDebuff.Listen(AddHUD);

        view.CancelDebuff += (Debuff deb) => {
            deb.Cancel(view);
            view.debuffs.Remove(deb);
        };

        // This overload matches the handlers' (Debuff, bool, float) signature, unlike the
        // AddDebuffVO overload bound to the signal.
        view.AddDebuff.ListenOnTop(AddDebuff);
    }

    /// <summary>
    /// Shortens the duration by the DebuffTimeReduce stat read as a percent: time 10 with stat 20
    /// becomes 10 - 10 * 0.2 = 8.
    /// </summary>
    float AddDebuff(Debuff debuff, bool flag, float time)
    {
        time -= (time * ((GetComponent<RoleSystem.RoleSystemInstance>()
            .GetStat(RoleSystem.RoleSystemInstance.CalculatedStats.DebuffTimeReduce)) * .01f));
        return time;
    }

    /// <summary>
    /// Creates the HUD component for a debuff kind on its first use; an overwhelming debuff calls
    /// RemoveOverwhelmingTiming before the new time is added.
    /// </summary>
    float AddHUD(Debuff debuff, bool flag, float time)
    {
        if (!view.timings.ContainsKey(debuff.component))
        {
            view.timings.Add(debuff.component, new HUDComponentStruct(FindObjectOfType<HUDManager>().AddBuffOrDebuffComponent(debuff.component)));
        }

        if (flag)
        {
            view.timings[debuff.component].RemoveOverwhelmingTiming();
        }

        view.timings[debuff.component].AddTiming(time);
        return time;
    }

    /// <summary>
    /// Signal entry point: fires the handlers and writes the resulting duration back into the value
    /// object the sender passed.
    /// </summary>
    void AddDebuff(AddDebuffVO vo)
    {
        vo.time = view.AddDebuff.Fire(vo.debuff, vo.isOverwhelming, vo.time);
    }

    /// <summary>
    /// Applies the debuff and schedules its cancel after time seconds; skipped on an inactive
    /// object, where StartCoroutine cannot run.
    /// </summary>
    float _AddDebuff(Debuff debuff, bool isOverwhelming, float time)
    {
        if (gameObject.activeSelf)
        {
            debuff.Apply(view);
            StartCoroutine(_CancelDebuff(debuff, time));
        }

        return time;
    }

    IEnumerator _CancelDebuff(Debuff debuff, float time)
    {
        yield return new WaitForSeconds(time);
        view.CancelDebuff(debuff);
    }

    /// <summary>
    /// Swaps _AddDebuff for newMethod, so later debuffs are no longer applied or cancelled by this
    /// mediator unless newMethod does that.
    /// </summary>
    public void ChangeBaseDebuffMethod(Func<Debuff, bool, float, float> newMethod)
    {
        view.AddDebuff.Unlisten(_AddDebuff);
        view.AddDebuff.Listen(newMethod);
    }

    /// <summary>
    /// Resets the resurrect action to a no-op, cancels every debuff, empties the HUD timings and
    /// stops all coroutines, so pending _CancelDebuff waits cannot cancel a second time; then plays
    /// the explosion.
    /// </summary>
    public void DestroyShip()
    {
        view.ressurectAction = (() => { });

        // Iterates a copy because CancelDebuff removes entries from view.debuffs.
        foreach (var debuff in view.debuffs.ToArray())
        {
            view.CancelDebuff(debuff);
        }

        if (view.timings != null)
        {
            foreach (var timing in view.timings)
            {
                var component = timing.Value;
                while (component.timingsCount > 0)
                {
                    component.RemoveOverwhelmingTiming();
                }
            }
        }
        
        StopAllCoroutines();

        Common.manager.SFXManager.PlaySound(Common.manager.SFXManager.playerSpecial.playerExplosion);

        var effect = new Effect(
            Combat.Manager._settings.effectManager.manager.GetEffectByName("PlayerExplosion", EffectManager.EffectHolder.Player));
        
        effect.StartEffect(transform.position,0,null);
    }

    /// <summary>
    /// Refills health, energy and spirit to their maxima, spawns a fresh ship from the pool at the
    /// same position and rotation, and counts the resurrection; the achievement gains stacks from
    /// the second one on.
    /// </summary>
    public void RessurectShip(int count)
    {
        var hp = GetComponent<HealthPoint>();
        var e = GetComponent<Energy>();
        var s = GetComponent<Spirit>();

        hp.SetHeathPointsUp(hp.maxHeathPoints);
        e.SetEnergy(e.maxEnergy);
        s.SetSpirit(s.maxSpirit);

        var vo = new PoolObjectVO(Combat.Manager._settings.shipPrefab.gameObject, view.transform.position,
            view.transform.rotation, null);
        Common.CreateObjectInPoolSignal.Dispatch(vo);
        Common.ReuseObjectInPoolSignal.Dispatch(vo);
        var newShip = vo.newGameObject.GetComponent<Ship>();

        view.ressurectionTimes++;

        if (view.ressurectionTimes >= 2)
        {
            AchievementManager.Instance.AddStacksToAchievement("RISE_SHINE_ACH");
        }
    }

    /// <summary>
    /// Only plays the explosion effect at the ship's position; no object is destroyed here.
    /// </summary>
    public void Destroy()
    {
        var effect = new Effect(
            Combat.Manager._settings.effectManager.manager.GetEffectByName("PlayerExplosion", EffectManager.EffectHolder.Player));

        effect.StartEffect(transform.position,0,null);
    }

    public void OnRestoreSpirit(float value)
    {
        if (view && view.GetComponent<Spirit>())
            view.GetComponent<Spirit>().RestoreSpirit(value);
    }

    /// <summary>
    /// A boss collision sends the ship's whole health plus energy as damage through the
    /// bypass-shield signal. Any other enemy lets the shields act, deals enemy health times
    /// damageForSmash to the ship (health 30 with factor 0.5 gives 15), and deals the enemy damage
    /// equal to its full health.
    /// </summary>
    protected void OnCollisionEnterEnemy(Collider2D collision)
    {
        if (!collision)
        {
            Debug.Log("No enemy collision");
            return;
        }
        var enemyHp = collision.GetComponent<HealthPoint>();
        if (!enemyHp)
        {
            Debug.Log("No enemy hp");
            return;
        }

        var boss = collision.GetComponent<BossView>();
        if (boss == true)
        {
            Debug.Log("Collision boss");
            var newTakeDamageVO = new TakeDamageVO(view.gameObject, enemyHp.gameObject,
                (view.healthPoint._healthPoints + view.energy.energy), EffectManager.EffectHolder.Enemy, true);
            Combat.Manager.damageManager.playerTakeDamageBypassShieldSignal.Dispatch(newTakeDamageVO);
        }
        else
        {
            float hpBeforeHit = view.healthPoint._healthPoints + view.energy.energy;

            if (view.shield)
            {
                view.shield.ShieldAction(enemyHp);
            }
            if (view.secondShield)
            {
                view.secondShield.ShieldAction(enemyHp);
            }
            if (enemyHp._healthPoints * view.damageForSmash != 0)
            {
                var newTakeDamageVO = new TakeDamageVO(view.gameObject, enemyHp.gameObject,
                    enemyHp._healthPoints * view.damageForSmash, EffectManager.EffectHolder.Enemy, false);
                Combat.Manager.damageManager.playerTakeDamageBypassShieldSignal.Dispatch(newTakeDamageVO);
            }

            // The achievement needs a successful hit, no loss in the ship's health plus energy,
            // and this being the first non-boss collision.
            if (Combat.Manager.enemyFormationView.TakeDamage(view.gameObject, enemyHp.gameObject,
                enemyHp._healthPoints))
            {
                if ((view.healthPoint._healthPoints + view.energy.energy) == hpBeforeHit && firstDamage)
                {
                    AchievementManager.Instance.AddStacksToAchievement("EMBRANCE_ACH");
                }
            }
            firstDamage = false;
        }
    }

    /// <summary>
    /// Shields act first, then nonzero projectile damage goes to playerTakenDamageSignal, the same
    /// signal on which the Rosary mediator launches a bead; any projectile action then runs on this
    /// ship.
    /// </summary>
    protected void OnCollisionEnterEnemyProjectile(Collider2D collision)
    {
        var mainEnemyProjectile = collision.GetComponent<Weapons.EnemyProjectile>();
        if (mainEnemyProjectile == null)
        {
            return;
        }
        if (view.shield)
        {
            view.shield.ShieldAction(mainEnemyProjectile);
        }
        if (view.secondShield)
        {
            view.secondShield.ShieldAction(mainEnemyProjectile);
        }

        if (mainEnemyProjectile.damage != 0)
        {
            var newTakeDamageVO = new TakeDamageVO(mainEnemyProjectile.shooter, null,
                mainEnemyProjectile.damage, EffectManager.EffectHolder.Enemy, mainEnemyProjectile.ignoreArmor);
            Combat.Manager.damageManager.playerTakenDamageSignal.Dispatch(newTakeDamageVO);
        }

        if (mainEnemyProjectile.action != null)
            mainEnemyProjectile.action(gameObject);
    }

    void TakeDamageAnim()
    {
        if (view.animFighter)
        {
            view.StartCoroutine(TakeDamageAnimation());
        }
    }

    IEnumerator TakeDamageAnimation()
    {
        if (!view.animFighter.GetBool("TakeDamage")) yield break;

        view.animFighter.SetBool("TakeDamage", true);

        yield return new WaitForSeconds(0.3f);

        view.animFighter.SetBool("TakeDamage", false);
    }
}
