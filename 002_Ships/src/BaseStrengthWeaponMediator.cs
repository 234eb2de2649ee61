/*
 * Runs an enemy weapon whose projectiles fall straight down and delete player projectiles they
 * touch. While the enemies list is null, Register fires one throwaway projectile through the
 * parent Shoot to learn its layer name. It then adds collision listeners for "<layer>Main" and
 * "<layer>Alter" on both the left and right power locations. That way a player projectile hitting
 * a bullet fired by any listed enemy is destroyed. Each projectile also runs a per-physics-step
 * overlap check against player projectile layers. OnDestroy removes this enemy from the list and
 * nulls it when empty, so a later Register sets the listeners up again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Settings;
using static Settings.DroneSettings;
using static Combat;
using Weapons;
using static Weapons.Power;

public class BaseStrengthWeaponMediator : BaseKnaveWeaponMediator
{
    protected StrengthWeaponView strengthWeaponView;

    /// <summary>
    /// strengthWeaponView must be assigned before this call, as StrengthWeaponMediator does in
    /// OnRegister.
    /// </summary>
    public virtual void registerWeapon()
    {
        base.registerWeapon(strengthWeaponView);
    }

    protected override void Register()
    {
        base.Register();
        strengthWeaponView.playerProjectilesMask = LayerMask.GetMask("PlayerProjectile", "BouncePlayerProjectile");
        if (strengthWeaponView.enemies == null)
        {
            // A probe projectile, used only to read its layer name; it is destroyed outright
            // rather than returned to the pool.
            Component comp = base.Shoot(0f);

            string an = LayerMask.LayerToName(comp.gameObject.layer);

            Destroy(comp.gameObject);
            // The third callback is a no-op; only _Destroy acts on these collisions.
            Manager.collisionManager.AddListener(an + "Main", _Destroy, PowerLocation.LeftPower, (Projectile act) => { return; });
            Manager.collisionManager.AddListener(an + "Alter", _Destroy, PowerLocation.LeftPower, (Projectile act) => { return; });
            Manager.collisionManager.AddListener(an + "Main", _Destroy, PowerLocation.RightPower, (Projectile act) => { return; });
            Manager.collisionManager.AddListener(an + "Alter", _Destroy, PowerLocation.RightPower, (Projectile act) => { return; });

            strengthWeaponView.enemies = new List<GameObject>();
        }

        strengthWeaponView.enemies.Add(gameObject);
    }

    /// <summary>
    /// Only enemy bullets whose shooter is listed in enemies cause the player projectile to be
    /// destroyed.
    /// </summary>
    private void _Destroy(Collider2D enemyBullet, Projectile playerBullet)
    {
        EnemyProjectile t = enemyBullet.GetComponent<EnemyProjectile>();
        if (t && strengthWeaponView.enemies != null && strengthWeaponView.enemies.Contains(t.shooter))
        {
            playerBullet.Destroy();
        }
    }

    public override EnemyProjectile Shoot(float damageModifier)
    {
        PoolObjectVO proj = new PoolObjectVO(strengthWeaponView._settings.projectile.gameObject, strengthWeaponView.shootPosition.position, strengthWeaponView.transform.rotation, null, 1);
        Common.ReuseObjectInPoolSignal.Dispatch(proj);
        EnemyProjectile projScript = proj.newGameObject.GetComponent<EnemyProjectile>();

        projScript.transform.SetParent(strengthWeaponView.projectileParent);
        // Always straight down in world space, whatever the weapon's rotation.
        projScript.GetComponent<Rigidbody2D>().velocity = Vector3.down * strengthWeaponView._settings.projectileSpeed;
        projScript.damage = strengthWeaponView.baseDamage * damageModifier;

        // Started on the projectile, so the check stops when the projectile is deactivated or
        // destroyed.
        projScript.StartCoroutine(CheckForPlayerBullets(projScript.transform));

        return projScript;
    }

    private IEnumerator CheckForPlayerBullets(Transform bul)
    {
        // Size is read once, when the check starts.
        Vector3 size = bul.GetComponent<Collider2D>().bounds.size;

        while (true)
        {
            yield return new WaitForFixedUpdate();

            // Zero direction and distance make this an overlap test at the bullet's position.
            // BoxCast returns one hit, so at most one player projectile is removed per physics
            // step.
            RaycastHit2D ray = Physics2D.BoxCast(bul.position, size, 0, Vector2.zero, 0, strengthWeaponView.playerProjectilesMask);

            if (ray)
            {
                if (ray.transform.GetComponent<Projectile>())
                {
                    ray.transform.GetComponent<Projectile>().Destroy();
                }
                else
                {
                    Destroy(ray.collider.gameObject);
                }

            }
        }
    }

    protected override IEnumerator Fire()
    {
        if (strengthWeaponView.Anim)
        {
            yield return strengthWeaponView.StartCoroutine(FireAnimation(0.4f));
        }

        strengthWeaponView.StartCoroutine(base.Fire());
    }

    /// <summary>
    /// If this was the last listed enemy, enemies becomes null and the next Register adds the
    /// collision listeners again.
    /// </summary>
    protected override void OnDestroy()
    {
        base.OnDestroy();

        strengthWeaponView.enemies.Remove(gameObject);

        if (strengthWeaponView.enemies.Count == 0)
        {
            strengthWeaponView.enemies = null;
        }
    }
}
