/*
 * Runs the chariot enemy's weapon. Register fills the view's chariot settings and finds the player
 * ship and the enemy formation. Shoot takes a pooled projectile, aims it at the player ship, or
 * straight down if there is none, and scales its damage. While the chariot can special-fire,
 * damage also grows for each chariot in the formation that shares its colour or is purple. Fire
 * waits for a 0.35 s animation when present, then runs the base firing routine on the view.
 */
using System.Collections;
using Settings;
using Ships;
using UnityEngine;
using Weapons;

public class BaseChariotWeaponMediator : BaseWeaponMediator
{
    EnemyProjectile currentBullet;

    protected ChariotWeaponView chariotWeaponView;

    public virtual void registerWeapon()
    {
        base.registerWeapon(chariotWeaponView);
    }

    protected override void Register()
    {
        base.Register();
        // The cast uses as, so _settings is null when the view's settings are not ChariotSttings.
        chariotWeaponView._settings = view._settings as DroneSettings.ChariotSttings;
        chariotWeaponView.ship = Object.FindObjectOfType<Ship>();
        chariotWeaponView.formation = Object.FindObjectOfType<EnemyFormationView>();
    }

    public override void AdditionalAction(GameObject player)
    {

    }

    public override EnemyProjectile Shoot(float damageModifier)
    {
        var projectileVo = new PoolObjectVO(chariotWeaponView._settings.projectile.gameObject,
                                            transform.position, transform.rotation);

        Common.ReuseObjectInPoolSignal.Dispatch(projectileVo);

        var projectile = projectileVo.newGameObject.GetComponent<EnemyProjectile>();
        projectile.transform.SetParent(chariotWeaponView.projectileParent);
        projectile.GetComponent<Rigidbody2D>().velocity = FindVectorToPlayerShip(projectile.transform)
                                                          * chariotWeaponView._settings.projectileSpeed;
        projectile.damage = chariotWeaponView.baseDamage * damageModifier;
        currentBullet = projectile;
        if ((chariotWeaponView.baseShip.CanFire() & Enemy.FireModes.CanSpecialFire) ==
            Enemy.FireModes.CanSpecialFire)
        {
            // countBullet counts formation members with a ChariotView whose colour matches this
            // ship's or is purple; this ship counts too if it is in the list.
            int countBullet = 0;
            for (var i = 0; i < chariotWeaponView.formation.enemies.Count; i++)
            {
                var chariotView = chariotWeaponView.formation.enemies[i].GetComponent<ChariotView>();
                if (chariotView)
                {
                    if (chariotView.shipColor == chariotWeaponView.baseShip.shipColor ||
                        chariotView.shipColor == EnemyColor.purple)
                    {
                        countBullet++;
                    }
                }
            }
            // Example: damage 20, three matching chariots and percentAdditionalDamage 0.1 give 20
            // + 20 * 0.3 = 26.
            projectile.damage += projectile.damage * (countBullet * chariotWeaponView._settings.percentAdditionalDamage);
        }
        return projectile;
    }

    private Vector3 FindVectorToPlayerShip(Transform origin)
    {
        if (chariotWeaponView.ship)
        {
            var temp = chariotWeaponView.ship.transform.position - origin.position;
            // Dividing by the magnitude yields a unit vector, so projectileSpeed alone sets how
            // fast the shot moves.
            return temp / temp.magnitude;
        }
        else
        {
            // With no player ship found, shots fall straight down.
            return Vector3.down;
        }
    }

    protected override IEnumerator Fire()
    {
        if (chariotWeaponView.Anim)
        {
            yield return chariotWeaponView.StartCoroutine(FireAnimation(0.35f));
        }

        chariotWeaponView.StartCoroutine(base.Fire());
    }
}
