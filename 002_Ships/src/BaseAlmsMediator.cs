/*
 * Fires a spell projectile straight up from the player ship; when it strikes an enemy, that enemy
 * is debuffed and damaged and the projectile is removed. After the debuff duration, each debuffed
 * enemy releases a heal projectile whose direction depends on its colour; that projectile checks
 * every frame for overlap with the player's layer and, on contact, regenerates the ship's energy.
 * AdditionalSettings creates one sample projectile just to learn its layer and name, destroys it,
 * and fetches effects and sounds. RegisterSoul subscribes the velocity calculation to the view's
 * signal and OnRemove unsubscribes it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Ships;
using SFX;
using Weapons;
using Souls;

/// <summary>
/// 	Ограниченно делает уязвимыми и неуязвимыми корабли противника(Время действия способности - Бесконечно) 
/// </summary>

public class BaseAlmsMediator : BaseSoulMediator
{
    protected Alms view;
    protected override float baseSoulDamage => view.settings.baseDamage;

    /// <summary>
    /// 	In writer
    /// </summary>
    protected virtual void RegisterSoul()
    {
        base.RegisterSoul(view);

        // The view's GetVelocityVector relies on this listener to fill in the result of the value
        // object it dispatches.
        view.GetVelocityVectorSignal.AddListener(GetVelocityVector);
    }

    public override void OnRemove()
    {
        view.GetVelocityVectorSignal.RemoveListener(GetVelocityVector);
    }

    /// <summary>
    /// 	Sets the settings.
    /// </summary>
    protected override void AdditionalSettings(SoulsSettings settings)
    {
        view.settings = settings.alms;

        // Mask built from the layer of the ship object that holds this soul; the circle cast in
        // RecoverEnergy uses it to detect the player.
        view.playerLayerMask = LayerMask.GetMask(LayerMask.LayerToName(view.GetComponent<Ship>().gameObject.layer));

        var localVO = new PoolProjectileVo(view.settings.projectile, view.ship.transform, 5);

        Common.CreateObjectInPoolSignal.Dispatch(localVO);
        Combat.CreateProjectileSignal.Dispatch(localVO);

        var proj = localVO.newProjectile;
        // The layer and name are copied from the sample projectile before it is destroyed a few
        // lines below.
        view.projectileLayerMask = LayerMask.GetMask(LayerMask.LayerToName(proj.gameObject.layer));

        view.foundProjectileName = proj.gameObject.name;

        proj.Destroy();

        view._alterDebuffEffect = Combat.Manager._settings.effectManager.manager.GetEffectByName("GenesisDebuff", EffectManager.EffectHolder.Enemy);

        view._alterHealEffect = Combat.Manager._settings.effectManager.manager.GetEffectByName("GenesisHeal", EffectManager.EffectHolder.Player);

        view._healHit = Combat.Manager._settings.effectManager.manager.GetEffectByName("GenesisHealHit", EffectManager.EffectHolder.Player);

        SFX.PowerSFX power = Common.manager.SFXManager.playerSpecial.powerSFX;

        view.genesisHealingStart = power.genesisHealingStart;
        view.genesisHealingHit = power.genesisHealingHit;
    }

    /// <summary>
    /// 	Borrows the soul fire.
    /// </summary>
    protected override void SoulFire()
    {
        // Fire runs only if this soul's equipment entry is not blocked and the spirit cost is
        // paid; because of short-circuiting, the cost is only taken when the entry is not blocked.
        if (view.ship.blockEquipment[view.GetType().ToString()]
              || !Combat.Manager.damageManager.TakeDamageBySpirit(view.settings.cost,
              view.isSpellUseStructure, view.spellMultyCount)
           )
            return;

        base.SoulFire();
    }

    /// <summary>
    /// 	Определяет способность как "True" и Переводит ее в режим обработки.
    /// </summary>
    protected override void Fire()
    {
        var localVO = new PoolProjectileVo(view.settings.projectile, view.ship.transform, 1);

        Combat.CreateProjectileSignal.Dispatch(localVO);

        var cast = localVO.newProjectile;
        var spellProj = cast.GetComponent<SpellProjectile>();

        spellProj.SetProjectileUp(view.ship.transform.position);
        spellProj.GetComponent<Rigidbody2D>().velocity = Vector3.up * view.settings.speed;

        // The listener is attached to each new projectile instance, so every cast reports its own
        // collision.
        spellProj.collisionEnterSignal.AddListener(ProjectileActionWhenCollideWithEnemyShip);
    }

    protected virtual void ProjectileActionWhenCollideWithEnemyShip(Collider2D col, Projectile projectile)
    {
        // ApplyAction runs SetDebuff on the enemy tied to the struck object, and damage is then
        // applied through the formation.
        view.enemyFormation.ApplyAction(col.gameObject, SetDebuff);

        view.enemyFormation.TakeDamage(view.ship.gameObject, col.gameObject,
                       GetDamage(view.settings.baseDamage));

        view.Destroy(projectile.gameObject);
    }

    private void SetDebuff(Enemy enemy)
    {
        // Coroutines cannot start on an inactive object in Unity, so missing or inactive enemies
        // are skipped.
        if (enemy != null && enemy.gameObject.activeSelf)
            enemy.StartCoroutine(Debuff(enemy));
    }


    private IEnumerator Debuff(Enemy enemy)
    {
        new Effect(view._alterDebuffEffect).StartEffect(enemy.transform.position, view.settings.debuffDuration, enemy.transform);

        yield return new WaitForSeconds(view.settings.debuffDuration);

        Common.manager.SFXManager.PlaySound(view.genesisHealingStart);//play sfx

        var localVO = new PoolProjectileVo(view.settings.healProjectile, transform, 2);

        Combat.CreateProjectileSignal.Dispatch(localVO);

        var projectile = localVO.newProjectile;

        projectile.SetProjectileUp(enemy.transform.position);
        projectile.GetComponent<Rigidbody2D>().velocity = GetDirection(enemy.shipColor, view.settings.healProjectileSpeed);

        // The coroutine runs on the heal projectile itself, so it stops if that object is
        // destroyed or deactivated first.
        projectile.StartCoroutine(RecoverEnergy(projectile.GetComponent<CircleCollider2D>()));
    }

    /// <summary>
    /// 	Восстанавливает энергию.
    /// </summary>
    IEnumerator RecoverEnergy(CircleCollider2D projCol)
    {
        while (true)
        {
            // A cast with zero direction works as an overlap test of a circle at the projectile's
            // position against the player mask, repeated once per frame until it hits.
            var hit = Physics2D.CircleCast(projCol.transform.position, projCol.radius, Vector2.zero, projCol.radius, view.playerLayerMask);

            if (hit)
            {
                Common.manager.SFXManager.PlaySound(view.genesisHealingStart);

                // Bonus equals base recovered energy times multiplier times role stat; for
                // example, 10 × 0.5 × 2 gives 10, so 20 is regenerated in total.
                var allEnergyFromRole = view.recoveredEnergy * view.settings.energyRecoverMulty * view.roleSystem.GetStat(view.settings.energyRecoverStat);

                view.energy.EnergyRegeneration(view.recoveredEnergy + allEnergyFromRole, true);

                new Effect(view._healHit).StartEffect(projCol.transform.position);
                new Effect(view._alterHealEffect).StartEffect(transform.position, transform);

                view.Destroy(projCol.gameObject);

                yield break;
            }

            yield return null;
        }
    }

    /// <summary>
    /// Each colour picks an angle and 180 is added so the shot points downward. For example, blue
    /// 30 becomes 210, so sin gives -0.5 and cos gives -0.866, heading down and to the left. An
    /// unknown colour gives 360, which points straight up.
    /// </summary>
    private Vector3 GetDirection(EnemyColor color, float speed)
    {
        float angle;
        switch (color)
        {
            case EnemyColor.blue:
                angle = 30f;
                break;
            case EnemyColor.green:
                angle = -30f;
                break;
            case EnemyColor.purple:
                angle = 0f;
                break;
            case EnemyColor.red:
                angle = 60f;
                break;
            case EnemyColor.yellow:
                angle = -60f;
                break;
            default:
                angle = 180f;
                break;
        }
        angle += 180;

        return view.GetVelocityVector(angle, speed);
    }

    public void GetVelocityVector(GetVelocityVectorVO vo)
    {
        // Converts degrees to radians, overwriting vo.angle. x uses sin and y uses cos, so angle 0
        // points up (+y) and positive angles turn toward +x.
        vo.angle = vo.angle * Mathf.PI / 180f;
        vo.result = new Vector3(Mathf.Sin(vo.angle), Mathf.Cos(vo.angle)) * vo.speed;
    }

}
