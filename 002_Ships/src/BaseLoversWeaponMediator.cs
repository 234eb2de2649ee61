/*
 * Runs a drone weapon that fires an even fan of shots and can be made immune to damage. Register
 * subscribes to the view's ImmuneSignal and the ship's DestroySignal, and OnRemove unsubscribes
 * both. Register also applies the current immunity straight away. While immune, the immunity
 * effect shows, the ship's meshes turn gray and the health component is disabled; all three are
 * reverted when immunity ends.
 */
using System.Collections;
using static Combat;
using static Common;

using UnityEngine;

public class BaseLoversWeaponMediator : BaseWeaponMediator
{
    #region sign
    protected LoversWeaponView loversWeaponView;

    public override void OnRemove()
    {
        base.OnRemove();

        loversWeaponView.ImmuneSignal.RemoveListener(OnImmuneDamage);
        loversWeaponView.baseShip.DestroySignal.RemoveListener(OnDestroySignal);
    }

    protected override void Register()
    {
        base.Register();

        loversWeaponView.settings = view._settings as Settings.DroneSettings.LoversSettings;

        loversWeaponView.ImmuneSignal.AddListener(OnImmuneDamage);
        loversWeaponView.baseShip.DestroySignal.AddListener(OnDestroySignal);

        this.OnImmuneDamage(loversWeaponView.isImmune);
    }

    private void OnImmuneDamage(bool isImmune)
    {
        loversWeaponView.immuneEffect.SetActive(isImmune);

        foreach (var m in view.baseShip.MeshList)
        {
            if (isImmune)
            {
                m.color = Color.gray;
            }
            else
            {
                m.color = Color.white;
            }
        }

        if (loversWeaponView.hp)
        {
            loversWeaponView.hp.enabled = !isImmune;

            return;
        }

        // If the health component does not exist yet, WaitHealthComponent checks each frame until
        // it appears.
        StartCoroutine(WaitHealthComponent());
    }

    private IEnumerator WaitHealthComponent ()
    {
        while (true)
        {
            if (loversWeaponView.hp)
            {
                // The current isImmune is read here rather than the value that started the wait,
                // so the latest state wins.
                loversWeaponView.hp.enabled = !loversWeaponView.isImmune;
                break;
            }

            yield return null;
        }
    }

    public virtual void registerWeapon(LoversWeaponView view)
    {
        this.loversWeaponView = view;
        base.registerWeapon(view);
    }

    #endregion
    public override void AdditionalAction(GameObject player)
    {

    }

    public override Weapons.EnemyProjectile Shoot(float damageModifier)
    {
        var vo = new PoolObjectVO(loversWeaponView.settings.projectile.gameObject, transform.position, transform.rotation);

        ReuseObjectInPoolSignal.Dispatch(vo);

        var projectile = vo.newGameObject;

        projectile.transform.SetParent(loversWeaponView.projectileParent);
        projectile.GetComponent<Rigidbody2D>().velocity = GetVelocityVector(loversWeaponView.currentAngle, loversWeaponView.settings.projectileSpeed);

        // Every transform under the projectile, including the root, gets the purple tint.
        foreach (var p in projectile.transform.GetComponentsInChildren<Transform>()) NewSetColorCommand.SetColorHSV(EnemyColor.purple, p, 1f);

        Weapons.EnemyProjectile enemyProjectile = projectile.GetComponent<Weapons.EnemyProjectile>();
        enemyProjectile.damage = loversWeaponView.baseDamage * damageModifier;

        return enemyProjectile;
    }

    protected override IEnumerator Fire()
    {
        if (loversWeaponView.Anim)
        {
            yield return loversWeaponView.StartCoroutine(this.FireAnimation(0.4f));
        }

        // Shots spread evenly from +shootingArc/2 down to -shootingArc/2. With an arc of 60 and 4
        // shots the step is 20, giving angles 30, 10, -10 and -30.
        loversWeaponView.currentAngle = loversWeaponView.settings.shootingArc / 2f;
        var currentArc = loversWeaponView.settings.shootingArc / (loversWeaponView.settings.shootingCount - 1f);

        for (var i = 0; i < loversWeaponView.settings.shootingCount; i++)
        {
            // currentAngle is set before each base routine starts, because Shoot reads it from
            // there.
            loversWeaponView.StartCoroutine(base.Fire());
            loversWeaponView.currentAngle -= currentArc;
        }

        yield return null;
    }

    protected virtual void OnDestroySignal()
    {
        // The effect is stopped only if one exists.
        if(null != loversWeaponView.effect)
            loversWeaponView.effect.StopEffect(true);
    }
}
