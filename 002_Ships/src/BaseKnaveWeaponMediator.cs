/*
 * Fires single projectiles straight down for a drone weapon. registerWeapon stores the view. Fire
 * plays the optional fire animation and then starts the base firing routine on the view, which
 * uses Shoot. AdditionalAction does nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Weapons;
using static Common;

public class BaseKnaveWeaponMediator : BaseWeaponMediator
{
    protected KnaveWeaponView knaveWeaponView;

    public virtual void registerWeapon(KnaveWeaponView view)
    {
        this.knaveWeaponView = view;
        base.registerWeapon(knaveWeaponView);
    }
    #region sign
    public override void AdditionalAction(GameObject player)
    {

    }

    public override EnemyProjectile Shoot(float damageModifier)
    {
        // Shots spawn at the view's transform, not at this mediator's.
        var vo = new PoolObjectVO(knaveWeaponView._settings.projectile.gameObject, knaveWeaponView.transform.position, knaveWeaponView.transform.rotation);
        ReuseObjectInPoolSignal.Dispatch(vo);

        var projectile = vo.newGameObject;
        var enemyProjectile = projectile.GetComponent<EnemyProjectile>();

        enemyProjectile.transform.SetParent(knaveWeaponView.projectileParent);
        // Velocity is fixed to straight down at projectileSpeed, with no arc or spread.
        enemyProjectile.GetComponent<Rigidbody2D>().velocity = Vector3.down * knaveWeaponView._settings.projectileSpeed;
        enemyProjectile.damage = knaveWeaponView.baseDamage * damageModifier;

        return enemyProjectile;
    }

    protected override IEnumerator Fire()
    {
        // When Anim is set, the base routine starts only after the 0.4 animation wait.
        if (knaveWeaponView.Anim)
        {
            yield return knaveWeaponView.StartCoroutine(this.FireAnimation(0.4f));
        }

        knaveWeaponView.StartCoroutine(base.Fire());
    }
    #endregion
}
