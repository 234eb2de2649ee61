/*
 * Fires a burst of randomly angled shots whenever the drone's JusticeView reports damage taken,
 * instead of on a timer. registerWeapon subscribes FireJustice to that view's TakeDamageSignal,
 * and OnRemove unsubscribes it. Shooting and Fire are overridden to do nothing, so base firing
 * happens only through IFireJustice. Shot damage grows with the view's deathFriendEnemy count.
 */
using System.Collections;
using UnityEngine;
using static Common;

public class BaseJusticeWeaponMediator : BaseWeaponMediator
{
    protected JusticeWeaponView justiceWeaponView;

    public virtual void registerWeapon()
    {
        base.registerWeapon(justiceWeaponView);

        justiceWeaponView.GetComponent<JusticeView>().TakeDamageSignal.AddListener(FireJustice);
    }

    protected override void Register()
    {
        base.Register();

        justiceWeaponView.settings = view._settings as Settings.DroneSettings.JusticeSettings;
    }

    public override void OnRemove()
    {
        base.OnRemove();

        justiceWeaponView.GetComponent<JusticeView>().TakeDamageSignal.RemoveListener(FireJustice);
    }

    public override void AdditionalAction(GameObject player)
    {

    }

    protected override IEnumerator Shooting()
    {
        yield break;
    }

    public override Weapons.EnemyProjectile Shoot(float damageModifier)
    {
        var vo = new PoolObjectVO(justiceWeaponView.settings.projectile.gameObject, transform.position, transform.rotation);
        ReuseObjectInPoolSignal.Dispatch(vo);

        var projectile = vo.newGameObject;

        projectile.transform.SetParent(justiceWeaponView.projectileParent);
        projectile.GetComponent<Rigidbody2D>().velocity = GetVelocityVector(justiceWeaponView.currentAngle, justiceWeaponView.settings.projectileSpeed);

        Weapons.EnemyProjectile enemyProjectile = projectile.GetComponent<Weapons.EnemyProjectile>();
        enemyProjectile.damage = justiceWeaponView.baseDamage * damageModifier;
        // The bonus is proportional to deathFriendEnemy. Base 10, modifier 1, deathFriendEnemy 2
        // and percentAdditionalDamage 0.25 give 10 + 10 × 0.5 = 15.
        enemyProjectile.damage += enemyProjectile.damage * (justiceWeaponView.deathFriendEnemy * justiceWeaponView.settings.percentAdditionalDamage);

        return enemyProjectile;
    }

    protected override IEnumerator Fire()
    {
        yield return null;
    }

    protected void FireJustice(TakeDamageVO vo)
    {
        // The burst is skipped while the weapon's object is inactive.
        if(view.gameObject.activeSelf == true)
            justiceWeaponView.StartCoroutine(IFireJustice(vo));
    }

    protected IEnumerator IFireJustice(TakeDamageVO vo)
    {
        if(justiceWeaponView.Anim)
        {
            yield return justiceWeaponView.StartCoroutine(this.FireAnimation(0.4f));
        }

        for(var i = 0; i < justiceWeaponView.settings.shootingCount; i++)
        {
            // Each shot gets its own angle, drawn between +shootingArc/2 and -shootingArc/2 and
            // written to currentAngle just before its base firing routine starts, because Shoot
            // reads it there.
            justiceWeaponView.currentAngle = justiceWeaponView.settings.shootingArc / 2f;
            justiceWeaponView.currentAngle -= Random.Range(0f, justiceWeaponView.settings.shootingArc);

            justiceWeaponView.StartCoroutine(base.Fire());
        }
    }
}
