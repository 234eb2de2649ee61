/*
 * Drives the devil drone weapon. On registration it takes the devil settings from the weapon
 * settings and follows the view's immune signal; on firing it spreads several pooled flame
 * projectiles over an arc. The immunity state is mirrored on the effect object, on the color of
 * every mesh of the base ship and on the HealthPoint component, waiting frames for that component
 * when it is not there yet.
 */
using System.Collections;
using Weapons;
using UnityEngine;

public class BaseDevilWeaponMediator : BaseWeaponMediator
{
    protected DevilWeaponView devilWeaponView;

    public virtual void registerWeapon()
    {
        base.registerWeapon(devilWeaponView);
    }

    public override void OnRemove()
    {
        base.OnRemove();
        devilWeaponView.ImmuneSignal.RemoveListener(OnImmuneDamage);
    }

    protected override void Register()
    {
        base.Register();
        // Removing before adding keeps a single subscription even if Register runs again; the call
        // after it applies the current isImmune state at once.
        devilWeaponView.ImmuneSignal.RemoveListener(OnImmuneDamage);

        devilWeaponView._settings = view._settings as Settings.DroneSettings.DevilSettings;
        devilWeaponView.ImmuneSignal.AddListener(OnImmuneDamage);
        OnImmuneDamage(devilWeaponView.isImmune);
    }

    public override EnemyProjectile Shoot(float damageModifier)
    {
        // The pool handler fills newGameObject on the value object, so it is read only after
        // Dispatch.
        var poolObjVO = new PoolObjectVO(devilWeaponView._settings.projectile.gameObject, devilWeaponView.shootPosition.position, devilWeaponView.transform.rotation, null, 1);
        Common.ReuseObjectInPoolSignal.Dispatch(poolObjVO);
        var projectileObj = poolObjVO.newGameObject;
        projectileObj.transform.SetParent(devilWeaponView.transform);
        projectileObj.transform.localEulerAngles = new Vector3(0, 0, devilWeaponView.currentAngle);
        var projectile = projectileObj.GetComponent<DevilProjectile>();
        // For example, baseDamage 10 with damageModifier 1.5 gives 15 per hit; the cooldown sets
        // how often the projectile can hurt while touching.
        projectile.damage = devilWeaponView.baseDamage * damageModifier;
        projectile.cooldown = devilWeaponView._settings.cooldownFlameDamage;
        projectile.Destroy(projectile.gameObject, devilWeaponView._settings.destroyProjectileTime);

        return projectile;
    }

    protected override IEnumerator Fire()
    {
        if (devilWeaponView.Anim)
        {
            yield return devilWeaponView.StartCoroutine(FireAnimation(0.4f));
        }

        // The first shot aims at a third of the arc and each next one turns by arc divided by
        // count: arc 90 with 3 shots leaves currentAngle at 30, 0 and -30 as each base.Fire
        // coroutine is started.
        devilWeaponView.currentAngle = devilWeaponView._settings.shootingArc / 3f;
        float angleChanges = devilWeaponView._settings.shootingArc / devilWeaponView._settings.shootingCount;
        for (int i = 0; i < devilWeaponView._settings.shootingCount; i++)
        {
            devilWeaponView.StartCoroutine(base.Fire());
            devilWeaponView.currentAngle -= angleChanges;
        }

        yield return null;
    }
    
    private void OnImmuneDamage(bool isImmune)
    {
        if (devilWeaponView.immuneEffect != null)
        {
            devilWeaponView.immuneEffect.SetActive(isImmune);
        }

        foreach (var item in view.baseShip.MeshList)
        {
            if (isImmune)
            {
                // Half brightness marks immunity, and the alpha of each mesh is kept as it was.
                item.color = new Color(0.5f, 0.5f, 0.5f, item.color.a);
            }
            else
            {
                item.color = new Color(1f, 1f, 1f, item.color.a);
            }
        }

        

        if (devilWeaponView.hp)
        {
            devilWeaponView.hp.enabled = !isImmune;
        }
        else
        {
            // WaitHP polls each frame until the HealthPoint component exists; it is only started
            // while the view's object is active.
            if (devilWeaponView.gameObject.activeSelf)
            {
                StartCoroutine(WaitHP(isImmune));
            }
        }
    }

    private IEnumerator WaitHP(bool isImmune)
    {
        do
        {
            yield return null;
        } while (!devilWeaponView.hp);
        devilWeaponView.hp.enabled = !isImmune;
    }
}
