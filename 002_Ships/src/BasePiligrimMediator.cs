/*
 * Drives a power with two shots. The main shot rises and turns toward a direction set by the
 * colour of any enemy it overlaps, damaging overlapped enemies every half second. The alternative
 * shot starts on the top edge above the player and falls. Each alternative projectile has a hit
 * count in view.counters, keyed by its instance ID; enemy hits raise the count. When the
 * projectile reaches the player, the count becomes an energy refill and the entry is removed. The
 * polling coroutines run on the projectiles themselves and end when their object goes inactive.
 */
using Ships;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Weapons;

public class BasePiligrimMediator : BasePowerMediator
{
    protected Piligrim view;

    protected virtual void RegisterPower()
    {
        base.RegisterPower(view);
    }

    protected override void GetAdditionalSettings(WeaponSetup settings)
    {
        view.settings = settings.additionalWeaponSetup.piligrim;
        // This mask limits the point check in AlterProjectileWithPlayerShipCollisionChecker to the
        // player layer. Counters start empty on every setup.
        view.playerMask = LayerMask.GetMask("Player");
        view.counters = new Dictionary<int, int>();

        view._alterHealEffect = Combat.Manager._settings.effectManager.manager.GetEffectByName("ApparitionEnergyRegenEffect",
            EffectManager.EffectHolder.Player);
    }

    protected override void MainEX()
    {

    }

    protected override void AlternativeEX()
    {
        // Adds one more count per EX collision, on top of the enemy-hit handler's. The indexer
        // needs the ID present, which AlterShoot ensures.
        view.EXAlterCollisionAction += (GameObject go, Projectile proj) => view.counters[proj.GetInstanceID()]++;
    }

    public override void MainShoot(ProjectileVO vo)
    {
        var pools = new PoolProjectileVo(view.settings.mainProjectile, transform, 1);
        Combat.CreateProjectileSignal.Dispatch(pools);
        Projectile projectile = pools.newProjectile;
        projectile.hitEffect = view._mainProjectileHitEffect;
        projectile.SetProjectileUp(transform.position);

        projectile.transform.parent = view.bulletsParent;
        projectile.GetComponent<Rigidbody2D>().velocity = Vector3.up * view.mainProjectile.speed;
        projectile.isRight = view.IsRight;
        projectile.StartCoroutine(CheckEnemyShip(projectile));
        projectile.StartCoroutine(MainProjectileDamage(projectile));

        vo.projectile = projectile;
    }

    public override void AlterShoot(ProjectileVO vo)
    {
        view.isAchievementReached = true;
        // The projectile spawns at the player's x on the top edge, rotated 180 degrees, and moves
        // straight down.
        var posOfProj = new Vector3(view.transform.position.x, GameManager.instance.topLeft.y);

        var pools = new PoolProjectileVo(view.settings.alterProjectile, posOfProj,
                                                                                Quaternion.Euler(new Vector3(0, 0, 180)), 1);
        Combat.CreateProjectileSignal.Dispatch(pools);
        Projectile projectile = pools.newProjectile;
        projectile.SetProjectileUp(posOfProj);
        projectile.hitEffect = view._alterProjectileHitEffect;
        projectile.transform.parent = view.bulletsParent;
        projectile.GetComponent<Rigidbody2D>().velocity = Vector3.down * view.alterProjectile.speed;
        projectile.isRight = view.IsRight;
        // This is the same steering coroutine as the main shot, so alternative projectiles also
        // turn on enemies, at the main-mode speed.
        projectile.StartCoroutine(CheckEnemyShip(projectile));

        // An entry already under this ID is reset to zero instead of added, so each shot counts
        // from zero.
        if (!view.counters.ContainsKey(projectile.GetInstanceID()))
            view.counters.Add(projectile.GetInstanceID(), 0);
        else
            view.counters[projectile.GetInstanceID()] = 0;
        projectile.StartCoroutine(AlterProjectileWithPlayerShipCollisionChecker(projectile.transform));

        vo.projectile = projectile;
    }

    private void RemoveCounters(int id)
    {

    }

    private IEnumerator ActionReturnChecker(Projectile proj, bool isMain, System.Func<Projectile> real)
    {
        // The mode's shoot delegate is removed while the projectile lives, so that mode cannot
        // fire until the wait ends and the delegate is re-added.
        if (isMain)
            view.mainShoot -= real;
        else
            view.alterShoot -= real;

        float time = isMain ? view.settings.mainProjectileLivingTime : view.settings.alterProjectileLivingTime;

        // The wait ends when proj is destroyed (Unity's null check) or its living time runs out.
        // Time drops by one frame's delta per check.
        yield return new WaitWhile(() =>
        {
            time -= Time.deltaTime;
            return proj && time > 0;
        });

        if (proj)
            proj.Destroy();

        if (isMain)
            view.mainShoot += real;
        else
        {
            view.alterShoot += real;
            view.isAlterRunning = false;
        }
    }

    /// <summary>
    /// Reports whether transform moved since the last call and stores the current position for the
    /// next one.
    /// </summary>
    private bool isLastPosChanged(ref Vector3 lastPos)
    {
        bool result;

        if (lastPos == transform.position)
            result = false;
        else
            result = true;

        lastPos = transform.position;

        return result;
    }

    protected override void MainProjectileActionWhenCollideWithEnemyShip(Collider2D col, Projectile projectile)
    {
        var enemy = col.GetComponent<Enemy>();
        // Turns the projectile toward the enemy's colour direction at main speed and deals main
        // damage once on contact.
        projectile.GetComponent<Rigidbody2D>().velocity = view.GetVelocityVector((int)GetDirection(enemy) * 90, view.mainProjectile.speed);
        Combat.Manager.enemyFormationView.TakeDamage(view.ship.gameObject, col.gameObject, GetDamage(view.mainProjectile.baseDamage));
    }

    private IEnumerator CheckEnemyShip(Projectile projectile)
    {
        while (true)
        {
            if (!projectile.gameObject.activeSelf)
                break;

            // A zero-distance CircleCastAll is an overlap test at the projectile with its collider
            // radius. When several enemies overlap, each redirects in turn, so the last result
            // decides the direction.
            RaycastHit2D[] results = Physics2D.CircleCastAll(projectile.transform.position, projectile.GetComponent<CircleCollider2D>().radius, Vector2.zero);
            foreach (var obj in results)
            {
                if (obj.collider.GetComponent<Enemy>())
                {
                    projectile.GetComponent<Rigidbody2D>().velocity = view.GetVelocityVector((int)GetDirection(obj.collider.GetComponent<Enemy>()) * 90, view.mainProjectile.speed);
                    // The sprite is rotated by the negated angle to face the velocity, because
                    // GetVelocityVector measures angles clockwise from up.
                    projectile.transform.localEulerAngles = new Vector3(0, 0, -(int)GetDirection(obj.collider.GetComponent<Enemy>()) * 90);
                }
            }

            // Checks twice a second until the projectile object is inactive.
            yield return new WaitForSeconds(0.5f);
        }
    }

    private IEnumerator MainProjectileDamage(Projectile projectile)
    {
        while (true)
        {
            if (!projectile.gameObject.activeSelf)
                break;

            RaycastHit2D[] results = Physics2D.CircleCastAll(projectile.transform.position, projectile.GetComponent<CircleCollider2D>().radius, Vector2.zero);
            foreach (var obj in results)
            {
                // Every overlapping enemy takes main damage on each tick, in addition to the
                // contact damage.
                if (obj.collider.GetComponent<Enemy>())
                    Combat.Manager.enemyFormationView.TakeDamage(view.ship.gameObject, obj.transform.gameObject, GetDamage(view.mainProjectile.baseDamage));
            }

            yield return new WaitForSeconds(0.5f);
        }
    }

    protected override void AlterProjectileActionWhenCollideWithEnemyShip(Collider2D col, Projectile projectile)
    {
        view.isAchievementReached = false;

        if (view.counters.ContainsKey(projectile.GetInstanceID()))
        {
            view.counters[projectile.GetInstanceID()]++;
            // Once an increment here takes the count above 12, the projectile is destroyed. A
            // projectile with no entry is destroyed at once.
            if (view.counters[projectile.GetInstanceID()] > 12)
            {
                projectile.Destroy();
            }
        }
        else
            projectile.Destroy();


    }

    private Directions GetDirection(Enemy enemy)
    {
        switch (enemy.shipColor)
        {
            case EnemyColor.blue:
                return Directions.Down;
            case EnemyColor.green:
                return Directions.Right;
            case EnemyColor.red:
                return Directions.Up;
            case EnemyColor.yellow:
                return Directions.Left;
            default:
                // Any colour not listed picks a Directions value from 0 to 3 at random; the int
                // overload excludes 4.
                return (Directions)Random.Range(0, 4);
        }
    }

    private float GetCurrentSpeed(Vector3 vector)
    {
        // x is truncated before the test, so any |x| below 1 counts as zero. Example: (0.7, 5)
        // returns 5.
        if ((int)vector.x == 0)
            return vector.y;
        else
            return vector.x;
    }

    private IEnumerator AlterProjectileWithPlayerShipCollisionChecker(Transform bullet)
    {
        while (true)
        {
            // A zero-length raycast masked to the player layer tests whether the bullet's position
            // lies inside a player collider.
            if (Physics2D.Raycast(bullet.position, Vector2.zero, 0, view.playerMask))
            {
                int id = bullet.GetComponent<Projectile>().GetInstanceID();
                if (view.counters.ContainsKey(id))
                {
                    // The refill fraction is respawnedEnergy × hit count, grown by
                    // additionalPercentRespawnedEnergy once per alter-stat point, then scaled by
                    // maxEnergy. Example: 0.01 × 5 = 0.05; with stat 2 at 0.1 it becomes 0.05 ×
                    // 1.1 × 1.1 = 0.0605; with maxEnergy 100 the refill is 6.05.
                    float result = view.settings.respawnedEnergy * view.counters[id];
                    for (int i = 0; i < view.roleSystem.GetStat(view.settings.alterStat); i++)
                    {
                        result += result * view.settings.additionalPercentRespawnedEnergy;
                    }
                    float finalHealEnergy = view.energy.maxEnergy * result;
                    view.energy.EnergyRegeneration(finalHealEnergy, true);
                    view.counters.Remove(id);
                }
                // The effect plays and the projectile is removed even when no counter entry
                // existed.
                new Effect(view._alterHealEffect).StartEffect(this.transform.position, 0);

                bullet.GetComponent<Projectile>().Destroy();
                yield break;
            }

            yield return new WaitForSeconds(0.5f);
        }
    }
}
