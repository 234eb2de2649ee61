/*
 * Runs the sun drone's weapon, which holds a beam on the player ship and deals damage once per
 * second. Shoot starts the beam effect, a damage coroutine and a watch coroutine, then stores
 * their teardown in onAlterDeShoot; the damaged flag blocks a second beam while one is running.
 * Teardown runs when the drone's baseShip is disabled (CheckForDamage) or the player dies
 * (EndDamage). It clears the flag, stops both coroutines and the effect, and resets onAlterDeShoot
 * to an empty delegate. Fire waits for a 0.4 s animation when present, then calls Shoot with the
 * role damage stat.
 */
using Settings;
using UnityEngine;
using Weapons;
using Ships;

public class BaseSunWeaponMediator : BaseWeaponMediator
{
    /// <summary>
    /// Set from the start of a beam until its teardown runs.
    /// </summary>
    private bool damaged;

    protected SunWeaponView sunWeaponView;

    public virtual void registerWeapon()
    {
        base.registerWeapon(sunWeaponView);
    }

    protected override void Register()
    {
        base.Register();
        sunWeaponView._settings = view._settings as DroneSettings.SunSettings;
        sunWeaponView.playerShip = UnityEngine.Object.FindObjectOfType<Ship>();
        sunWeaponView.beamEffect = Combat.Manager._settings.effectManager.manager
                                         .GetEffectByName("PenanceBeam", Ships.EffectManager.EffectHolder.Player);
    }

    public override EnemyProjectile Shoot(float damage)
    {
        // The player ship is looked up again when the stored reference is missing.
        if (sunWeaponView.playerShip == null)
        {
            sunWeaponView.playerShip = UnityEngine.Object.FindObjectOfType<Ship>();
        }

        if (sunWeaponView.playerShip && !damaged && sunWeaponView.baseShip.enabled)
        {
            damaged = true;
            var effect = new Ships.Effect(sunWeaponView.beamEffect);
            effect.StartEffect(transform.position, transform);
            var damageRoutine = StartCoroutine(SetDamage(sunWeaponView.playerShip));
            var checkRoutine = StartCoroutine(CheckForDamage());
            effect.effect.GetComponentInChildren<FTME02_LineRender>()
                  .SetLine(transform, sunWeaponView.playerShip.transform);
            Combat.PlayerDeathSignal.AddListener(EndDamage);
            // Teardown is appended with +=; because it ends by resetting the delegate to empty,
            // the next beam starts from a clean action.
            sunWeaponView.onAlterDeShoot += () =>
            {
                damaged = false;
                Combat.PlayerDeathSignal.RemoveListener(EndDamage);
                StopCoroutine(damageRoutine);
                StopCoroutine(checkRoutine);
                effect.StopEffect(false);
                sunWeaponView.onAlterDeShoot = delegate { };
            };
        }
        return null;
    }

    private void EndDamage()
    {
        // Subscribed to PlayerDeathSignal only while a beam is active.
        sunWeaponView.onAlterDeShoot.Invoke();
    }

    protected override System.Collections.IEnumerator Fire()
    {
        if (sunWeaponView.Anim)
        {
            yield return sunWeaponView.StartCoroutine(FireAnimation(0.4f));
        }
        Shoot(sunWeaponView.roleSystem.GetStat(RoleSystem.RoleSystemInstance.CalculatedStats.Damage));
        yield return null;
    }
    private System.Collections.IEnumerator CheckForDamage()
    {
        while (true)
        {
            // Polled once per frame; a disabled drone ends the beam.
            if (!sunWeaponView.baseShip.enabled)
            {
                Debug.Log("Decrease soul time");
                sunWeaponView.onAlterDeShoot();
                yield break;
            }

            yield return null;
        }
    }

    private System.Collections.IEnumerator SetDamage(Ship ship)
    {
        while (true)
        {
            // The first damage lands one second after the beam starts.
            yield return new WaitForSeconds(1.0f);
            if (ship == null) break;
            // Damage comes from spawning a pooled projectile at the ship's position that carries
            // the drone as shooter, its colour and baseDamage, with no modifier.
            var projectileVo = new PoolObjectVO(sunWeaponView._settings.projectile.gameObject,
                                                ship.transform.position, Quaternion.identity);

            Common.ReuseObjectInPoolSignal.Dispatch(projectileVo);

            var projectile = projectileVo.newGameObject.GetComponent<EnemyProjectile>();
            projectile.shooter = sunWeaponView.gameObject;
            projectile.shooterColor = sunWeaponView.baseShip.shipColor;
            projectile.damage = sunWeaponView.baseDamage;
        }
    }
}
