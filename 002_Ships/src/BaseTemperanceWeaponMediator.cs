/*
 * Runs an enemy weapon whose shot damage scales with the player's ship. When the shield's energy
 * exceeds minCountEnergy, damage is that energy times percentDamageForEnergyPlayer times the
 * modifier. Otherwise the shield's health points are used with the same percentage. Projectiles
 * fly at the view's currentAngle and get a destroyTime limit.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Settings;
using static Settings.DroneSettings;
using static Combat;
using Weapons;
using Ships;

public class BaseTemperanceWeaponMediator : BaseMagicianWeaponMediator
{
    protected TemperanceWeaponView temperanceWeaponView;

    private float lastTime;

    public virtual void registerWeapon()
    {
        base.registerWeapon(temperanceWeaponView);
    }

    protected override void Register()
    {
        base.Register();
        temperanceWeaponView.settings = magicianWeaponView._settings as TemperanceSettings;
        // Looked up once; if no Ship exists at Register time, Shoot leaves the projectile's damage
        // unchanged.
        temperanceWeaponView.ship = FindObjectOfType<Ship>();
    }

    public override EnemyProjectile Shoot(float damageModifier)
    {
        lastTime = Time.time;

        PoolObjectVO proj = new PoolObjectVO(temperanceWeaponView.settings.projectile.gameObject, transform.position, transform.rotation, null, 1);
        Common.ReuseObjectInPoolSignal.Dispatch(proj);
        GameObject go = proj.newGameObject;

        go.transform.SetParent(temperanceWeaponView.projectileParent);
        go.GetComponent<Rigidbody2D>().velocity = GetVelocityVector(temperanceWeaponView.currentAngle, temperanceWeaponView.settings.projectileSpeed);//вектор для проекта.
        go.transform.localEulerAngles = new Vector3(0, 0, -temperanceWeaponView.currentAngle);

        EnemyProjectile projView = go.GetComponent<EnemyProjectile>();

        // Example: energy 50 above the minimum, percentage 0.1, modifier 2 gives damage 50 * 0.1 *
        // 2 = 10.
        if (temperanceWeaponView.ship != null && temperanceWeaponView.ship.shield.energy != null && temperanceWeaponView.ship.shield.energy.energy > temperanceWeaponView.settings.minCountEnergy)
        {
            projView.damage = temperanceWeaponView.ship.shield.energy.energy * temperanceWeaponView.settings.percentDamageForEnergyPlayer * damageModifier;
        }
        else if (temperanceWeaponView.ship != null)
        {
            projView.damage = temperanceWeaponView.ship.shield.healthPoint._healthPoints * temperanceWeaponView.settings.percentDamageForEnergyPlayer * damageModifier;
        }
        // Passes destroyTime to the projectile's own Destroy, which limits how long the shot
        // lives.
        projView.Destroy(projView.gameObject, temperanceWeaponView.settings.destroyTime);

        return projView;
    }
    
    /// <summary>
    /// Uses a shorter 0.3 s fire animation than the other weapons.
    /// </summary>
    protected override IEnumerator Fire()
    {
        if (temperanceWeaponView.Anim)
        {
            yield return temperanceWeaponView.StartCoroutine(FireAnimation(0.3f));
        }

        temperanceWeaponView.StartCoroutine(base.Fire());
    }
}
