/*
 * Runs the ace enemy's weapon on top of the magician mediator. Register links the view to the
 * enemy formation and the hydra settings, and hooks Clone to the enemy's TakeDamageSignal, using
 * the view's isInstatiate flag as a guard. Shoot takes a projectile from the pool and fires it
 * along the view's currentAngle with the configured speed. Clone starts the hit drone's
 * CheckForClone only while that drone can special-fire and is active. Fire waits for a 0.25 s
 * animation when one exists, then runs the base firing routine on the view.
 */
using System.Collections;
using Settings;
using Ships;
using UnityEngine;
using Weapons;

public class BaseAceWeaponMediator: BaseMagicianWeaponMediator
{
    protected AceWeaponView aceWeaponView;

    public virtual void registerWeapon()
    {
        base.registerWeapon(aceWeaponView);
    }

    protected override void Register()
    {
        base.Register();
        aceWeaponView.formation = Object.FindObjectOfType<EnemyFormationView>();
        // The cast uses as, so _hydraSettings is null when the magician settings are not
        // HydraSettings.
        aceWeaponView._hydraSettings = magicianWeaponView._settings as DroneSettings.HydraSettings;
        var effect = Combat.Manager._settings.effectManager.manager.GetEffectByName("HydraDuplicate", Ships.EffectManager.EffectHolder.Enemy);
        // While isInstatiate is set, Clone is not added to TakeDamageSignal again; OnDestroy
        // clears the flag once no AceWeaponView is found in the scene.
        if (!aceWeaponView.isInstatiate)
        {
            aceWeaponView.isInstatiate = true;
            aceWeaponView.GetComponent<Enemy>().TakeDamageSignal.AddListener(Clone);
        }
    }

    public override EnemyProjectile Shoot(float damageModifier)
    {
        var projectileVo = new PoolObjectVO(aceWeaponView._settings.projectile.gameObject,
                                            transform.position, transform.rotation);

        Common.ReuseObjectInPoolSignal.Dispatch(projectileVo);

        // newGameObject is read only after the pool dispatch above, which supplies the reused
        // object.
        var projectile = projectileVo.newGameObject;
        projectile.transform.SetParent(aceWeaponView.projectileParent);
        projectile.GetComponent<Rigidbody2D>().velocity = GetVelocityVector(aceWeaponView.currentAngle,
            aceWeaponView._settings.projectileSpeed);
        // The first child's particle start rotation gets the negated aim angle, so the visual
        // follows the shot direction.
        projectile.transform.GetChild(0).GetComponent<ParticleSystem>().startRotation = -aceWeaponView.currentAngle;
        var shootProjectile = projectile.GetComponent<EnemyProjectile>();
        // For example, baseDamage 10 with damageModifier 1.5 gives 15 damage.
        shootProjectile.damage = aceWeaponView.baseDamage * damageModifier;
        shootProjectile.OnHSVColor(100,1,1);
        return shootProjectile;
    }

    public override void OnRemove()
    {
        base.OnRemove();
        aceWeaponView.GetComponent<Enemy>().TakeDamageSignal.RemoveListener(Clone);
    }

    private void OnDestroy()
    {
        if(Object.FindObjectsOfType<AceWeaponView>().Length <= 0)
        {
            aceWeaponView.isInstatiate = false;
        }

    }

    public void Clone(TakeDamageVO vo)
    {
        var temp = vo.taker.GetComponent<AceWeaponView>();
        // The bitwise test passes only when CanSpecialFire is among the flags CanFire returns; the
        // taker must also carry an AceWeaponView and be active.
        if (temp != null && (temp.baseShip.CanFire() & Enemy.FireModes.CanSpecialFire) == Enemy.FireModes.CanSpecialFire
                         && temp.gameObject.activeSelf)
        {
            temp.StartCoroutine(temp.CheckForClone(vo.damage));
        }

        // vo.fire is cleared whether or not a clone check was started.
        vo.fire = false;
    }

    protected override IEnumerator Fire()
    {
        if (aceWeaponView.Anim)
        {
            yield return aceWeaponView.StartCoroutine(FireAnimation(0.25f));
        }

        aceWeaponView.StartCoroutine(base.Fire());
    }
}
