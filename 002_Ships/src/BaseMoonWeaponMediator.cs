/*
 * Drops projectiles at a fixed low height in the play area, with damage that grows toward the
 * right of the screen. Register computes that height once. Shoot moves each pooled projectile to
 * that height, keeping its x, and limits its life to bombLivingTime.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Weapons;
using static Common;

public class BaseMoonWeaponMediator : BaseWeaponMediator
{
    protected MoonWeaponView moonWeaponView;

    public virtual void registerWeapon()
    {
        base.registerWeapon(moonWeaponView);
    }

    protected override void Register()
    {
        base.Register();

        moonWeaponView._settings = view._settings as Settings.DroneSettings.WitchSettings;

        // The height sits 15% of the way up from bottom to top. With a bottom of -5 and a top of
        // 5, it is -3.5.
        moonWeaponView.newY = GameManager.instance.bottomLeft.y + (GameManager.instance.topLeft.y - GameManager.instance.bottomLeft.y) * 0.15f;
    }

    public override void AdditionalAction(GameObject player)
    {

    }

    public override EnemyProjectile Shoot(float damageModifier)
    {
        var vo = new PoolObjectVO(moonWeaponView._settings.projectile.gameObject, transform.position, transform.rotation);

        ReuseObjectInPoolSignal.Dispatch(vo);

        var projectile = vo.newGameObject.GetComponent<EnemyProjectile>();
        projectile.transform.SetParent(moonWeaponView.projectileParent);

        var ship = (Vector2)Camera.main.WorldToScreenPoint(moonWeaponView.transform.position);

        float widthOffset = 0.0f;
        float additionalDamage = 0.5f;

        // The screen is split into tenths using integer division of the width. The multiplier
        // rises by 0.1 per tenth up to the tenth holding the drone, from 0.6 at the left edge to
        // 1.5 at the right. With a width of 1000 and the drone at x 250, the offsets 100, 200 and
        // 300 give 0.8.
        while (widthOffset <= Screen.width)
        {
            widthOffset += Screen.width / 10;
            additionalDamage += 0.1f;

            if (ship.x < widthOffset) break;
        }

        projectile.damage = moonWeaponView.baseDamage * damageModifier * additionalDamage;

        var pos = projectile.transform.position;
        pos.y = moonWeaponView.newY;

        projectile.transform.position = pos;
        projectile.Destroy(projectile.gameObject, moonWeaponView._settings.bombLivingTime);

        return projectile;
    }

    protected override IEnumerator Fire()
    {
        if (moonWeaponView.Anim)
        {
            yield return moonWeaponView.StartCoroutine(this.FireAnimation(0.4f));
        }

        moonWeaponView.StartCoroutine(base.Fire());
    }
}
