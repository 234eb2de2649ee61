/*
 * Fires a spell projectile straight up. On contact with an enemy it plays a hit effect and waits
 * 0.75 seconds; then a normal enemy is exploded through the formation view, while a boss instead
 * takes damage equal to 15% of its maximum health points. AdditionalSettings must fill in
 * settings, hit effect and enemy mask before firing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using VinomaEngine;
using DG.Tweening;
using Souls;
using Ships;
using Weapons;
using SFX;

/// <summary>
/// 	Уничтожает самый близкий вражеский корабль находящийся на экране(Время действия способности - 0)
/// </summary>

public class BaseDamnationMediator : BaseSoulMediator
{
    protected Damnation view;
    protected override float baseSoulDamage => view.settings.baseDamage;

    /// <summary>
    /// 	Sets the settings.
    /// </summary>
    protected override void AdditionalSettings(SoulsSettings settings)
    {
        view.settings = settings.damnation;

        view.hitEffect = Combat.Manager._settings.effectManager.manager.
                 GetEffectByName("Damnation_hit_effect", EffectManager.EffectHolder.Player);

        view.enemyMask = LayerMask.GetMask("Enemy");
    }

    /// <summary>
    /// 	Determines the ability as "True" and Переводит ее в режим обработки.
    /// </summary>
    protected override void Fire()
    {
        var localVO = new PoolProjectileVo(view.settings.projectile, transform, 1);

        Combat.CreateProjectileSignal.Dispatch(localVO);

        var cast = localVO.newProjectile;
        var spellProj = cast.GetComponent<SpellProjectile>();

        spellProj.SetProjectileUp(transform.position);

        spellProj.GetComponent<Rigidbody2D>().velocity = Vector3.up * view.settings.speed;

        spellProj.collisionEnterSignal.AddListener(ProjectileActionWhenCollideWithEnemyShip);

    }

    #region [ Methods ]

    /// <summary>
    /// 	Borrows the soul fire.
    /// </summary>
    protected override void SoulFire()
    {
        if (view.ship.blockEquipment[view.GetType().ToString()]
             || !Combat.Manager.damageManager.TakeDamageBySpirit(view.settings.cost,
              view.isSpellUseStructure, view.spellMultyCount)
          )
            return;

        base.SoulFire();
    }

    protected void ProjectileActionWhenCollideWithEnemyShip(Collider2D col, SpellProjectile projectile)
    {
        // The coroutine runs on the view rather than the projectile, so the delayed kill does not
        // depend on the projectile's lifetime.
        view.StartCoroutine(DestroyEnemy(col.transform.GetComponent<Enemy>()));
    }

    private IEnumerator DestroyEnemy(Enemy enemy)
    {
        if (enemy == null)
            yield break;

        new Effect(view.hitEffect).StartEffect(enemy.transform.position);

        yield return new WaitForSeconds(0.75f);

        // Unity's null check is true for destroyed objects, so an enemy destroyed during the wait
        // is skipped.
        if (enemy == null)
            yield break;

        if (!enemy.GetComponent<BossView>())
            Combat.Manager.enemyFormationView.exploseEnemy(enemy);
        else
        {
            // For example, a boss with 1000 maximum health points takes 150 damage per hit.
            enemy.GetComponent<BossView>().TakeDamage(new TakeDamageVO(view.ship.gameObject, enemy.gameObject,
                enemy.GetComponent<HealthPoint>().maxHeathPoints * 0.15f, false, ""));
        }
    }
    #endregion
}
