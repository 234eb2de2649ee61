/*
 * Fires an even fan of projectiles for a drone weapon. Fire sets currentAngle on the view to half
 * the arc and lowers it once per shot, starting the base firing routine for each shot. Shoot reads
 * that angle for the projectile's velocity and for its particle rotation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Weapons;
using static Common;

public class BaseMagicianWeaponMediator : BaseWeaponMediator
{
    protected MagicianWeaponView magicianWeaponView;

    public virtual void registerWeapon(MagicianWeaponView view)
    {
        magicianWeaponView = view;
        base.registerWeapon(magicianWeaponView);
    }

    protected override void Register()
    {
        base.Register();

        magicianWeaponView._settings = view._settings as Settings.DroneSettings.ArcWeaponSettings;
    }

    public override void AdditionalAction(GameObject player)
    {

    }

    public override EnemyProjectile Shoot(float damageModifier)
    {
        var vo = new PoolObjectVO(magicianWeaponView._settings.projectile.gameObject, transform.position, transform.rotation);

        ReuseObjectInPoolSignal.Dispatch(vo);

        var projectile = vo.newGameObject;

        projectile.transform.SetParent(magicianWeaponView.projectileParent);
        projectile.GetComponent<Rigidbody2D>().velocity = GetVelocityVector(magicianWeaponView.currentAngle, magicianWeaponView._settings.projectileSpeed);
        // The particle start rotation is set to the negated shot angle, so each projectile's
        // particles follow its own angle in the fan.
        projectile.transform.GetChild(0).GetComponent<ParticleSystem>().startRotation = -magicianWeaponView.currentAngle;

        Weapons.EnemyProjectile enemyProjectile = projectile.GetComponent<Weapons.EnemyProjectile>();
        enemyProjectile.damage = magicianWeaponView.baseDamage * damageModifier;
        enemyProjectile.OnHSVColor(230, 1, 1);

        return enemyProjectile;
    }

    protected override IEnumerator Fire()
    {
        if (magicianWeaponView.Anim)
        {
            yield return magicianWeaponView.StartCoroutine(this.FireAnimation(0.4f));
        }

        magicianWeaponView.currentAngle = magicianWeaponView._settings.shootingArc / 2f;
        // The step splits the arc into shootingCount - 1 gaps so the first and last shots land on
        // the arc's edges. For example, an arc of 90 with 3 shots gives 45, 0 and -45.
        var currentArc = magicianWeaponView._settings.shootingArc / (magicianWeaponView._settings.shootingCount - 1f);

        for (var i = 0; i < magicianWeaponView._settings.shootingCount; i++)
        {
            magicianWeaponView.StartCoroutine(base.Fire());
            magicianWeaponView.currentAngle -= currentArc;
        }

        yield return null;
    }
}
