/*
 * Drives a drone weapon whose projectiles home in on the player ship. Register finds the Ship in
 * the scene and stores its transform on the view. Shoot takes the projectile the base class made
 * and gives it that target and the configured speed.
 */
using System.Collections;
using Weapons;
using Ships;

public class BaseHermitWeaponMediator : BaseWeaponMediator
{
    protected HermitWeaponView hermitWeaponView;

    public virtual void registerWeapon(HermitWeaponView view)
    {
        this.hermitWeaponView = view;
        base.registerWeapon(view);
    }

    protected override void Register()
    {
        base.Register();

        var ship = UnityEngine.Object.FindObjectOfType<Ship>();
        if (ship)
        {
            hermitWeaponView.playerShip = ship.transform;
        }
    }

    public override EnemyProjectile Shoot(float damage)
    {
        var projectile = base.Shoot(damage).GetComponent<HermitProjectile>();

        projectile.SetTarget(hermitWeaponView.playerShip, hermitWeaponView._settings.projectileSpeed);
        // Damage is replaced with the unscaled baseDamage, so the modifier passed to Shoot has no
        // effect on it.
        projectile.damage = hermitWeaponView.baseDamage;

        return projectile;
    }

    protected override IEnumerator Fire()
    {
        if (hermitWeaponView.Anim)
        {
            yield return hermitWeaponView.StartCoroutine(this.FireAnimation(0.4f));
        }

        hermitWeaponView.StartCoroutine(base.Fire());
    }
}
