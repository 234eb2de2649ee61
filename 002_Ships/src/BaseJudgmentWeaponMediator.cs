/*
 * Runs the judgment drone's weapon, which fires a horizontal spread of aimed shots that strengthen
 * as the player moves sideways. Register copies the projectile speed from settings onto the view,
 * finds the player ship, hooks the drone's DestroySignal and starts CheckPlayerPosition. That
 * coroutine samples the player's x every 0.1 s and turns the total horizontal travel into a damage
 * bonus and occasional speed increases. Fire sets a starting offset in currentPosShot and starts
 * one base fire per shot, shifting the offset after each. Shoot reads that offset, aims at the
 * player and applies both damage bonuses.
 */
using Settings;
using UnityEngine;
using Weapons;
using Ships;

public class BaseJudgmentWeaponMediator : BaseWeaponMediator
{
    protected JudgmentWeaponView judgmentWeaponView;

    public virtual void registerWeapon()
    {
        base.registerWeapon(judgmentWeaponView);
    }

    protected override void Register()
    {
        base.Register();
        judgmentWeaponView.baseShip.DestroySignal.AddListener(StopCheckPlayerPosition);
        judgmentWeaponView._settings = view._settings as DroneSettings.JudgmentSettings;
        // Shoot reads this per-view copy, not _settings.projectileSpeed.
        judgmentWeaponView.projectileSpeed = judgmentWeaponView._settings.projectileSpeed;
        judgmentWeaponView.playerShip = UnityEngine.Object.FindObjectOfType<Ship>();
        StartCoroutine(CheckPlayerPosition());
    }

    public override void OnRemove()
    {
        base.OnRemove();
        judgmentWeaponView.baseShip.DestroySignal.RemoveListener(StopCheckPlayerPosition);
    }

    public override void AdditionalAction(GameObject player) { }

    public void StopCheckPlayerPosition()
    {
        StopCoroutine(CheckPlayerPosition());
    }

    private System.Collections.IEnumerator CheckPlayerPosition()
    {
        // pos holds all horizontal distance travelled and is never reset; sPos holds only the
        // remainder toward the next 2.5-unit speed step.
        float pos = 0;
        float sPos = 0;
        while (judgmentWeaponView.playerShip != null)
        {
            var lastPos = judgmentWeaponView.playerShip.transform.position;
            yield return new WaitForSeconds(0.1f);
            // The player ship can be destroyed during the wait, so it is checked again before
            // being read.
            if (!judgmentWeaponView.playerShip) break;
            if (lastPos.x != judgmentWeaponView.playerShip.transform.position.x)
            {
                pos += Mathf.Abs(
                    lastPos.x - judgmentWeaponView.playerShip.transform.position.x);
                sPos += Mathf.Abs(
                    lastPos.x - judgmentWeaponView.playerShip.transform.position.x);
                // The bonus grows linearly: pos 5, percentDamageForDistancePlayer 0.1 and
                // distanceStep 2.5 give 0.2.
                judgmentWeaponView.percentDamageForDistancePlayer = pos * judgmentWeaponView._settings.percentDamageForDistancePlayer / judgmentWeaponView._settings.distanceStep;
                // For every 2.5 units moved, this drone's projectile speed rises by 0.5%. The shared
                // settings keep their speed, which each drone starts from.
                if (sPos - 2.5f >= 0)
                {
                    // At most one 0.5% step applies per sample even after a longer move; the
                    // leftover in sPos counts toward later samples. Speed 10 becomes 10.05.
                    judgmentWeaponView.projectileSpeed += judgmentWeaponView.projectileSpeed * 0.005f;
                    sPos -= 2.5f;
                }
            }
        }
    }

    public override EnemyProjectile Shoot(float damageModifier)
    {
        // Each shot starts offset horizontally from the drone by currentPosShot.
        var projectileVo = new PoolObjectVO(judgmentWeaponView._settings.projectile.gameObject,
            transform.position + new Vector3(judgmentWeaponView.currentPosShot, 0, 0),
            transform.rotation);

        Common.ReuseObjectInPoolSignal.Dispatch(projectileVo);

        var projectile = projectileVo.newGameObject.GetComponent<EnemyProjectile>();
        projectile.transform.SetParent(judgmentWeaponView.projectileParent);
        projectile.GetComponent<Rigidbody2D>().velocity = FindVectorToPlayerShip(projectile.transform)
                                                          * judgmentWeaponView.projectileSpeed;
        projectile.damage = judgmentWeaponView.baseDamage * damageModifier;
        // The bonuses compound: base 10 with modifier 1 gives 10, percentAdditionalDamage 0.2
        // makes 12, then percentDamageForDistancePlayer 0.5 makes 18.
        projectile.damage += projectile.damage * judgmentWeaponView.percentAdditionalDamage;
        projectile.damage += projectile.damage * judgmentWeaponView.percentDamageForDistancePlayer;
        return projectile;
    }

    private Vector3 FindVectorToPlayerShip(Transform origin)
    {
        if (judgmentWeaponView.playerShip)
        {
            var temp = judgmentWeaponView.playerShip.transform.position - origin.position;
            return temp / temp.magnitude;
        }
        else
        {
            return Vector3.down;
        }
    }

    protected override System.Collections.IEnumerator Fire()
    {
        if (judgmentWeaponView.Anim)
        {
            // This animation is started without being waited on, so it runs alongside the shots.
            judgmentWeaponView.StartCoroutine(FireAnimation(0.43f));
        }
        // Example: shootingStepPos 2 and shootingCount 5 give a starting offset of 1 and a step of
        // 0.5, producing offsets 1, 0.5, 0, -0.5 and -1.
        judgmentWeaponView.currentPosShot = judgmentWeaponView._settings.shootingStepPos/2;
        var posStep = judgmentWeaponView._settings.shootingStepPos/(judgmentWeaponView._settings.shootingCount-1);
        for (var i = 0; i < judgmentWeaponView._settings.shootingCount; i++)
        {
            judgmentWeaponView.StartCoroutine(base.Fire());
            judgmentWeaponView.currentPosShot -= posStep;
        }

        yield return null;
    }
}
