/*
 * Drives an aura enemy that periodically raises the damage of nearby enemies while slowly damaging
 * itself. Register and OnReuse each start two coroutines. ReduceStructureForTime hits this enemy's
 * own ship every timeReduceStructure seconds while it is active. FireBuff casts a circle of
 * radiusBuff each cycle, adds one shared StatChanger to the Damage stat of each eligible enemy,
 * holds it for timeBuff seconds and then removes it. buffEnemies on the view records who is
 * boosted, so Destroy, hooked to the ship's DestroySignal, can stop FireBuff and strip the boosts
 * early.
 */
using RoleSystem;
using System.Collections;
using System.Collections.Generic;
using Ships;
using static Ships.Enemy;
using UnityEngine;
using Weapons;

public class BaseHangedManWeaponMediator : BaseWeaponMediator
{
    /// <summary>
    /// One instance is added to every buffed enemy, so RemoveChanger can find and remove that same
    /// object.
    /// </summary>
    RoleSystem.IStatChanger changer;
    protected HangedManWeaponView hangedManWeaponView;
    /// <summary>
    /// Kept so Destroy can stop this exact coroutine; OnReuse overwrites it with the new one.
    /// </summary>
    private Coroutine fireBuffRoutine;

    public virtual void registerWeapon()
    {
        base.registerWeapon(hangedManWeaponView);
    }

    protected override void Register()
    {
        base.Register();

        hangedManWeaponView.settings = view._settings as Settings.DroneSettings.HangedMangSettings;

        // This coroutine runs on the mediator, while FireBuff runs on the view.
        StartCoroutine(ReduceStructureForTime());
        hangedManWeaponView.enemyMask = LayerMask.GetMask("Enemy");
        hangedManWeaponView.addDamageEffect = Combat.Manager._settings.effectManager.manager.GetEffectByName("HangedManAura",EffectManager.EffectHolder.Enemy);
        
        fireBuffRoutine = hangedManWeaponView.StartCoroutine(FireBuff());
        hangedManWeaponView.baseShip.DestroySignal.AddListener(Destroy);
    }
    
    protected override void OnReuse()
    {
        StartCoroutine(ReduceStructureForTime());
        fireBuffRoutine = hangedManWeaponView.StartCoroutine(FireBuff());
    }

    public override void AdditionalAction(GameObject ship)
    {
    }

    private IEnumerator FireBuff()
    {
        changer = new StatChanger(1, true, 1);
        
        yield return new WaitForSeconds(0.5f);
        while (true)
        {
            // Holds only this cycle's additions, so the cleanup below undoes just those.
            List<Weapon> buffedEnemy = new List<Weapon>();
            // Special fire is checked before the animation and again after the cast, because the
            // ship's fire state can change while the animation plays.
            if ((hangedManWeaponView.baseShip.CanFire() & FireModes.CanSpecialFire) == FireModes.CanSpecialFire)
            {
                if (hangedManWeaponView.Anim != null)
                    yield return hangedManWeaponView.StartCoroutine(FireAnimation(0.4f));

                // The animation can finish after this object was deactivated.
                if (!gameObject.activeSelf)
                {
                    yield break;
                }

                RaycastHit2D[] hits = Physics2D.CircleCastAll(transform.position, hangedManWeaponView.settings.radiusBuff,
                    Vector2.zero, 0, hangedManWeaponView.enemyMask);


                if ((hangedManWeaponView.baseShip.CanFire() & FireModes.CanSpecialFire) == FireModes.CanSpecialFire)
                {
                    foreach (RaycastHit2D raycast in hits)
                    {
                        // Skips hermits and enemies whose HealthPoint is disabled.
                        if (raycast.collider != null && 
                            !raycast.collider.GetComponent<HermitView>() && 
                            raycast.collider.GetComponent<HealthPoint>().enabled &&
                            raycast.transform.gameObject.activeSelf)
                        {
                            Weapon weapon = raycast.collider.GetComponent<Weapon>();
                            if (weapon != null && gameObject.activeSelf)
                            {
                                if (!hangedManWeaponView.buffEnemies.Contains(weapon))
                                {
                                    // An enemy that already carries a HangedMan buff with a
                                    // non-zero count is not stacked again.
                                    if (
                                        !weapon.buffCount.ContainsKey(EnemyBuffEffect.HangedMan) ||
                                        weapon.buffCount[EnemyBuffEffect.HangedMan] == 0)
                                    {
                                        // An empty stat table has no Damage entry to attach the
                                        // changer to.
                                        if (weapon.roleSystem.ShipStats.Count > 0)
                                        {
                                            hangedManWeaponView.buffEnemies.Add(weapon);
                                            weapon.AddDamageBuff(EnemyBuffEffect.HangedMan);
                                            buffedEnemy.Add(weapon);
                                            weapon.roleSystem.ShipStats[
                                                RoleSystemInstance.CalculatedStats.Damage.ToString()].AddChanger(changer);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // The started effect appears as a child named with "(Clone)", so this lookup
                // prevents a second aura visual.
                if (transform.Find(hangedManWeaponView.addDamageEffect.name + "(Clone)") == null)
                {
                    hangedManWeaponView.currentEffect = new Effect(hangedManWeaponView.addDamageEffect);
                    hangedManWeaponView.currentEffect.StartEffect(transform.position, transform);
                }
            }

            // For example, timeBuff 3 keeps the boost for 3 seconds; the next cycle then starts
            // immediately, apart from any animation.
            yield return new WaitForSeconds(hangedManWeaponView.settings.timeBuff);

            if (hangedManWeaponView.currentEffect != null)
            {
                hangedManWeaponView.currentEffect.StopEffect();
            }
            
            foreach (Weapon hangedManBuff in buffedEnemy)
            {
                // Destroyed or deactivated enemies are skipped; they are still dropped from
                // buffEnemies below.
                if (hangedManBuff  && hangedManBuff.gameObject.activeSelf)
                {
                    hangedManBuff.RemoveDamageBuff(EnemyBuffEffect.HangedMan);
                    hangedManBuff.roleSystem.ShipStats[RoleSystemInstance.CalculatedStats.Damage.ToString()].RemoveChanger(changer);
                }
            }
            hangedManWeaponView.buffEnemies.Clear();

            // Leaves only after the cleanup, so no boost outlives the aura.
            if (!gameObject.activeSelf)
            {
                break;
            }
        }
    }

    public override EnemyProjectile Shoot(float damageModifier)
    {
        return null;
    }

    private IEnumerator ReduceStructureForTime()
    {
        while (gameObject.activeSelf)
        {
            // For example, timeReduceStructure 2 deals damageReduceStructure to itself every 2
            // seconds. Activity is checked only after each wait.
            yield return new WaitForSeconds(hangedManWeaponView.settings.timeReduceStructure);
            TakeDamageVO takeDamageVO = new TakeDamageVO(gameObject, gameObject, hangedManWeaponView.settings.damageReduceStructure, false);
            hangedManWeaponView.baseShip.TakeDamage(takeDamageVO);
        }
    }

    protected override IEnumerator Fire()
    {
        // Fire does nothing here; the buffing comes from FireBuff.
        yield return null;
    }

    private void Destroy()
    {
        if (fireBuffRoutine != null)
        {
            hangedManWeaponView.StopCoroutine(fireBuffRoutine);
            fireBuffRoutine = null;
        }

        // Covers enemies boosted in the interrupted cycle, whose local list is lost when the
        // coroutine stops.
        foreach (Weapon hangedManBuff in hangedManWeaponView.buffEnemies)
        {
            hangedManBuff.RemoveDamageBuff(EnemyBuffEffect.HangedMan);
            hangedManBuff.roleSystem.ShipStats[RoleSystemInstance.CalculatedStats.Damage.ToString()].RemoveChanger(changer);
        }
    }
}
