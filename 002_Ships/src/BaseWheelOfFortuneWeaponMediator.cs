/*
 * Drives an enemy that recolors nearby enemies and marks a few of them. A damage event heard on
 * this enemy's TakeDamageSignal, whose taker is marked, sends double the damage back to the
 * attacking player. Register caches the settings, formation, splash particle and beam effect,
 * sizes the projectile prefab's collider and subscribes BuffOnFormation. Fire plays the optional
 * animation and calls Shoot. Shoot gives each eligible hit a random crystal color, then picks up
 * to three hits and runs Buff on each; Buff keeps the enemy in buffedEnemies for ShootRate
 * seconds. BuffOnFormation dispatches the reflected damage and starts BuffEffect, which redraws a
 * beam every frame for buffEffectDur seconds.
 */
using RoleSystem;
using System.Collections;
using System.Collections.Generic;
using Ships;
using static Ships.Enemy;
using UnityEngine;
using Weapons;

public class BaseWheelOfFortuneWeaponMediator : BaseWeaponMediator
{
    protected WheelOfFortuneWeaponView wheelOfFortuneWeaponView;

    private int i;

    public virtual void registerWeapon()
    {
        base.registerWeapon(wheelOfFortuneWeaponView);
    }

    protected override void Register()
    {
        base.Register();
        wheelOfFortuneWeaponView._settings = view._settings as Settings.DroneSettings.GremlinSettings;

        // Writes onto the projectile object referenced by the settings, so anything using that
        // object gets this enemy's collider size.
        wheelOfFortuneWeaponView._settings.projectile.GetComponent<BoxCollider2D>().size = GetComponent<BoxCollider2D>().size;
        
        wheelOfFortuneWeaponView.formation = transform.parent.GetComponent<EnemyFormationView>();
        
        wheelOfFortuneWeaponView.GetComponent<Enemy>().TakeDamageSignal.AddListener(BuffOnFormation);

        // An existing list is kept, so the marks survive a second Register.
        if (wheelOfFortuneWeaponView.buffedEnemies == null)
        {
            wheelOfFortuneWeaponView.buffedEnemies = new List<GameObject>();
        }

        wheelOfFortuneWeaponView._returnedDamageEffect = Combat.Manager._settings.effectManager.manager.GetEffectByName("GremlinAttack",EffectManager.EffectHolder.Enemy);
        wheelOfFortuneWeaponView.gremlinBuffSplash = GetComponentInChildren<ParticleSystem>();
        var main = wheelOfFortuneWeaponView.gremlinBuffSplash.main;
        // Matches the splash length to the beam duration.
        main.duration = wheelOfFortuneWeaponView._settings.buffEffectDur;
    }

    public override void AdditionalAction(GameObject ship)
    {
        // Random.Range with integer bounds excludes 4, so the index is 0 to 3.
        ship.GetComponent<Enemy>().setNewCrystal((EnemyColor) Random.Range(0, 4)); 
    }

    public override EnemyProjectile Shoot(float damageModifier)
    {
        RaycastHit2D[] hits = Physics2D.CircleCastAll(transform.position, wheelOfFortuneWeaponView._settings.buffRadius,
            Vector2.zero, 0, wheelOfFortuneWeaponView.enemyMask);
        wheelOfFortuneWeaponView.gremlinBuffSplash.Play();
        if ((wheelOfFortuneWeaponView.baseShip.CanFire() & FireModes.CanSpecialFire) == FireModes.CanSpecialFire)
        {
            foreach (RaycastHit2D raycast in hits)
            {
                // Hermits are recolored only while their health is enabled.
                if (!raycast.collider.GetComponent<HermitView>() || raycast.collider.GetComponent<HealthPoint>().enabled)
                {
                    AdditionalAction(raycast.collider.gameObject);
                }
            }
        }

        List<int> numbersOfEnemiesToBuff = new List<int>();

        // With more than three hits, three distinct indices are drawn by re-rolling repeats; for
        // example, 5 hits might give 4, 0 and 2. With three or fewer hits, every index is used, so
        // 2 hits give 0 and 1.
        if (hits.Length > 3)
        {
            numbersOfEnemiesToBuff.Add(Random.Range(0, hits.Length));
            int number;
            do
            {
                number = Random.Range(0, hits.Length);
            } while (number == numbersOfEnemiesToBuff[0]);

            numbersOfEnemiesToBuff.Add(number);

            do
            {
                number = Random.Range(0, hits.Length);
            } while (number == numbersOfEnemiesToBuff[0] || number == numbersOfEnemiesToBuff[1]);

            numbersOfEnemiesToBuff.Add(number);
        }
        else
        {
            for (int i = 0; i < hits.Length; i++)
            {
                numbersOfEnemiesToBuff.Add(i);
            }
        }
        
        foreach (var i in numbersOfEnemiesToBuff)
        {
            GameObject enemy = hits[i].collider.gameObject;
            if (!enemy.GetComponent<HermitView>() || enemy.GetComponent<HealthPoint>())
            {
                // The coroutine runs on the marked enemy, so it stops when that enemy does.
                wheelOfFortuneWeaponView.formation.ApplyAction(enemy, (en) => { en.StartCoroutine(Buff(enemy)); });
            }
        }
        
        return null;
    }

    private void BuffOnFormation(TakeDamageVO vo)
    {
        GameObject enemy = vo.taker;
        // For example, a 15-point hit is returned as 30.
        float damage = vo.damage * 2;

        Ship player = null;

        if (vo.attacker)
        {
            player = vo.attacker.GetComponent<Ship>();
        }
        
        // Fire-flagged damage and attackers without a Ship component do not trigger a return.
        if (wheelOfFortuneWeaponView.buffedEnemies.Contains(enemy) && !vo.fire && player)
        {
            Enemy en = enemy.GetComponent<Enemy>();
            
            TakeDamageVO takeDamage = new TakeDamageVO(en.gameObject, player.gameObject, damage, EffectManager.EffectHolder.Enemy, wheelOfFortuneWeaponView._settings.ignoreArmor);
            Combat.Manager.damageManager.playerTakenSpecialDamageSignal.Dispatch(takeDamage);
            
            en.StartCoroutine(BuffEffect(player.transform, enemy.transform));
            // Unmarks the enemy so one mark returns damage only once.
            wheelOfFortuneWeaponView.buffedEnemies.Remove(enemy);
            wheelOfFortuneWeaponView.sfxManager.PlaySound(wheelOfFortuneWeaponView.sfxManager.enemiesSpecial.gremlinReturnSFX);
            enemy.GetComponent<Enemy>().StopCoroutine("Buff");
        }
    }
    
    /// <summary>
    /// Marks the enemy and registers closeBuff with it so the enemy can end the mark early. The
    /// ShootRate stat is used as the mark length, so ShootRate 4 keeps the mark for 4 seconds.
    /// </summary>
    private IEnumerator Buff(GameObject enemy)
    {
        System.Action closeBuff = () =>
        {
            wheelOfFortuneWeaponView.buffedEnemies.Remove(enemy);
        };
        wheelOfFortuneWeaponView.buffedEnemies.Add(enemy);
        enemy.GetComponent<Enemy>().AddBuffCloseCondition(closeBuff);
        yield return new WaitForSeconds(wheelOfFortuneWeaponView.roleSystem.GetStat(RoleSystemInstance.CalculatedStats.ShootRate));
        closeBuff();
    }

    private IEnumerator BuffEffect(Transform ship, Transform startPoint)
    {
        PermanentEffect effect = new PermanentEffect(wheelOfFortuneWeaponView._returnedDamageEffect);
        effect.StartEffect(startPoint.position, startPoint);
        LineRenderer lineRenderer = effect.effect.GetComponentInChildren<LineRenderer>();
        // Expects the beam start on child index 0 and the beam end on child index 2.
        Transform endBeam = effect.effect.transform.GetChild(2);
        Transform startBeam = effect.effect.transform.GetChild(0);

        float effectDur = wheelOfFortuneWeaponView._settings.buffEffectDur;
        while(effectDur > 0)
        {
            effectDur -= Time.deltaTime;
            // If the ship is gone, the beam stops following it, but the effect still lasts until
            // the timer runs out.
            if (ship != null)
                ShootBeamInDir(startPoint.position, ship.position, lineRenderer, startBeam, endBeam);
            
            yield return null;
        }
        
        effect.StopEffect();
    }

    private void ShootBeamInDir(Vector3 start, Vector3 end, LineRenderer line, Transform beamStart, Transform beamEnd)
    {
        
        line.SetPositions(new[] {start, end});
           

           
           
        beamStart.transform.position = start;
        beamEnd.transform.position = end;
        
        beamStart.transform.LookAt(beamEnd.transform.position);
        beamEnd.transform.LookAt(beamStart.transform.position);
 
        line.material.mainTextureScale = new Vector2(3f, 1f);
        // Scrolls the texture by 4 units per second to animate the beam.
        line.material.mainTextureOffset -= new Vector2(Time.deltaTime * 4, 0);
    }
    
    protected override IEnumerator Fire()
    {
        if (wheelOfFortuneWeaponView.Anim != null)
            yield return wheelOfFortuneWeaponView.StartCoroutine(FireAnimation(0.4f));
            
        Shoot(wheelOfFortuneWeaponView.roleSystem.GetStat(RoleSystemInstance.CalculatedStats.Damage));
        yield return null;
    }
}
