/*
 * Runs the Thorns power. Main fire pays its shot cost, spawns a colored beam projectile with its
 * collider off, and checks a tall box above the ship to hit every enemy inside it at once. Each
 * enemy hit has its color counted in hittedEnemiesColor and, after 0.2 s, is pushed down and
 * damaged, with mainEX adding bonus damage when its color matches the active color. Alter fire
 * pays its cost and sprays thornsCount projectiles in a random arc. Each alter hit adds a timed
 * Blast stat changer and a visual effect, queued per ship in debuffedShips. GetAdditionalSettings
 * fills every view field the shots read, so it must run before any shot.
 */
using System.Collections;
using System.Collections.Generic;
using static Common;
using static Combat;
using UnityEngine;
using Ships;
using RoleSystem;
using Achievements;
using Weapons;
using Random = UnityEngine.Random;

public class BaseThornsMediator : BasePowerMediator
{
    protected Thorns view;

    protected virtual void RegisterPower()
    {
        base.RegisterPower(view);
    }
    
    protected override void GetAdditionalSettings(WeaponSetup settings)
    {
        view.settings = settings.additionalWeaponSetup.thorns;
        view.alterDebuffEffect = Manager._settings.effectManager.manager.GetEffectByName("ThornsMainDebuff", EffectManager.EffectHolder.Enemy);
        view.debuffedShips = new Dictionary<GameObject, Queue<Effect>>();
        view.hitEffect = Manager._settings.effectManager.manager.GetEffectByName("ThornHit", EffectManager.EffectHolder.Player);
        view.enemyMask = LayerMask.GetMask("Enemy");
        // The beam box is beamWidth wide and 100 units tall, a column reaching well past the
        // screen.
        view.beamSize = new Vector2(view.settings.beamWidth, 100f);
        // The box center y is the midpoint between the screen's top edge and the ship, so the box
        // spans the space above the ship.
        view.beamBoxHeight = ((GameManager.instance.topLeft.y + transform.position.y) / 2);
        // Half the height of the parent's collider bounds.
        view.offset = transform.parent.GetComponent<Collider2D>().bounds.extents.y;
    }

    protected override void FirstShoot()
    {
        var takeDamageParams = new TakeDamageVO(null, null, view.mainProjectile.shotCost, EffectManager.EffectHolder.Player, false, "");
        // The blocked check comes first and short-circuits, so no shot cost is taken while this
        // equipment is blocked; if the cost cannot be paid, nothing fires.
        if (view.ship.blockEquipment[view.GetType() + "Main"] || !Manager.damageManager.TakeDamageByPowers(takeDamageParams))
            return;

        if (view.playerSFX != null)
            Common.manager.SFXManager.PlaySound(view.playerSFX.mainMode.GetMissleSound());

        var proj = view.mainShoot();
        proj.isRight = view.IsRight;
        FireAnim();
    }

    public override void MainShoot(ProjectileVO vo)
    {
        var enemyColor = view.settings.mainActiveColor;
        // Five counters are reset on each shot and then filled by the box check below through
        // MainProjectileActionWhenCollideWithEnemyShip.
        view.hittedEnemiesColor = new int[5];
        var poolProjectileVo = new PoolProjectileVo(view.settings.mainProjectile, transform);

        Combat.CreateProjectileSignal.Dispatch(poolProjectileVo);
        var projectile = poolProjectileVo.newProjectile;
        projectile.hitEffect = view._mainProjectileHitEffect;
        // The projectile is only visual: with its collider off it cannot collide, and all damage
        // comes from the box check below.
        projectile.GetComponent<Collider2D>().enabled = false;
        projectile.SetProjectileUp(view.transform.position);
        projectile.transform.parent = view.bulletsParent;
        projectile.GetComponent<Rigidbody2D>().velocity = Vector3.up * view.mainProjectile.speed;
        projectile.SetColor(enemyColor);
        
        NewSetColorCommand.SetColorHSV(enemyColor, projectile.transform.GetChild(0));
        NewSetColorCommand.SetColorHSV(enemyColor, projectile.transform.GetChild(0).GetChild(0));
        NewSetColorCommand.SetColorHSV(enemyColor, projectile.transform.GetChild(0).GetChild(1));

        // A cast distance of 0 makes this an overlap test of the box at the ship's x and
        // beamBoxHeight; the hit handler gets a null projectile, since none is involved.
        foreach (var hit2D in Physics2D.BoxCastAll(new Vector2(view.transform.position.x, view.beamBoxHeight),
            view.beamSize, 0, Vector2.up, 0, view.enemyMask))
            MainProjectileActionWhenCollideWithEnemyShip(hit2D.collider, null);

        // This is set after the cast, but each SetDamage coroutine reads view.damage only after
        // its 0.2 s wait, so it still uses this shot's base damage.
        view.damage = view.mainProjectile.baseDamage;
        projectile.Destroy(projectile.gameObject, 3);

        vo.projectile = projectile;
    }

    public override void AlterShoot(ProjectileVO vo)
    {
        var poolProjectileVo = new PoolProjectileVo(view.settings.alterProjectile, transform);
        Combat.CreateProjectileSignal.Dispatch(poolProjectileVo);
        var projectile = poolProjectileVo.newProjectile;
        projectile.hitEffect = view._alterProjectileHitEffect;

        // Picks a random angle inside the arc: with shootingArc 60 the angle falls in -30 to 30
        // degrees, and the sprite is rotated by the negated angle below to match.
        var angle = Random.Range(-view.settings.shootingArc / 2, view.settings.shootingArc / 2);
        projectile.GetComponent<Rigidbody2D>().velocity = view.GetVelocityVector(angle, view.alterProjectile.speed);
        projectile.SetProjectileUp(transform.position);
        projectile.transform.parent = view.bulletsParent;
        projectile.transform.rotation = Quaternion.Euler(0, 0, -angle);

        vo.projectile = projectile;
    }

    protected override void SecShoot()
    {

        var takeDamageParams = new TakeDamageVO(null, null, view.alterProjectile.shotCost, EffectManager.EffectHolder.Player, false, "");
        if (view.ship.blockEquipment[view.GetType() + "Alter"] || !Manager.damageManager.TakeDamageByPowers(takeDamageParams)) return;

        // The stacks added equal the alter shot cost, counted only after the cost has been paid.
        AchievementManager.Instance.AddStacksToAchievement("RED_LINES_ACH", view.alterProjectile.shotCost, false);

        if (view.playerSFX != null)
            Common.manager.SFXManager.PlaySound(view.playerSFX.alterMode.GetMissleSound());

        for (var i = 0; i < view.settings.thornsCount; i++)
        {
            var proj = view.alterShoot();
            proj.isRight = view.IsRight;
        }
        FireAnim();
    }

    protected override void MainEX()
    {
        // Leaves damage unchanged for enemies of any other color; a matching enemy gets the bonus
        // damage scaled by the role stat added on top.
        view.mainEX = (en, dam) =>
        {
            return !ShipUtilities.isEnemyColorsEqual(en.shipColor, view.settings.mainActiveColor)
                ? dam
                : dam + GetDamage(view.settings.mainBonusDamage * view.roleSystem.GetStat(view.settings.mainStat));
        };
    }

    protected override void AlternativeEX()
    {
    }

    protected override void MainProjectileActionWhenCollideWithEnemyShip(Collider2D col, Projectile projectile)
    {
        var enemy = col.GetComponent<Enemy>();

        var enemyColor = enemy.shipColor;
        // Purple counts toward all five slots; hoar is stored one slot below its enum value; any
        // other color uses its enum value as the index.
        if (enemyColor == EnemyColor.purple)
            for (var i = 0; i < view.hittedEnemiesColor.Length; i++) 
                    view.hittedEnemiesColor[i]++;
        else
            if (enemyColor == EnemyColor.hoar)
                view.hittedEnemiesColor[(int) enemyColor - 1]++;
            else
                view.hittedEnemiesColor[(int) enemyColor]++;

        StartCoroutine(SetDamage(enemy));
    }

    private void TeleportShip(Enemy enemy)
    {
        // Guards against an enemy that was destroyed or deactivated before the move.
        if (enemy == null || !enemy.gameObject.activeSelf)
            return;
        enemy.transform.position += Vector3.down*view.settings.verticalDistanceForMainEX;
    }

    /// <summary>
    /// The hit effect shows at once; the move and the damage wait 0.2 s and are skipped if the
    /// enemy is gone by then. The push down happens before the damage call.
    /// </summary>
    IEnumerator SetDamage(Enemy enemy)
    {
        AddBeamHitEffect(enemy);
        yield return new WaitForSeconds(0.2f);
        if (enemy == null || !enemy.gameObject.activeSelf)
            yield break;
        TeleportShip(enemy);
        Manager.enemyFormationView.TakeDamage(view.ship.gameObject, enemy.gameObject, view.mainEX(enemy,GetDamage(view.damage)));
    }

    void AddBeamHitEffect(Enemy en)
    {
        // Uses the ship's x and the enemy's y, so the effect sits on the beam line at the enemy's
        // height.
        var position = new Vector3(transform.position.x, en.transform.position.y, 0);
        var effect = new Effect(view._mainProjectileHitEffect);
        var goEffect = effect.StartEffect(position, 0);

        var elements = goEffect.GetComponentsInChildren<Transform>();
        foreach (var element in elements)
            NewSetColorCommand.SetColorHSV(view.settings.mainActiveColor, element);
    }

    protected override void AlterProjectileActionWhenCollideWithEnemyShip(Collider2D col, Projectile projectile)
    {
        // The coroutine runs on the enemy, so Unity stops it if that enemy is destroyed or
        // deactivated. It runs right away up to its first wait, so on a normal hit the enemy is
        // already in debuffedShips when the lookup below runs.
        col.GetComponent<Enemy>().StartCoroutine(DebuffEnemy(col.gameObject, projectile));

        Queue<Effect> queue;
        if (!view.debuffedShips.TryGetValue(col.gameObject, out queue))
            return;

        var effect = new Effect(view.hitEffect);
        effect.StartEffect(col.transform.position, 0);
        // The stack is capped: once the queue holds more than maxDebuffStack effects, the oldest
        // one is stopped and removed.
        if (queue.Count > view.settings.maxDebuffStack)
            queue.Dequeue().StopEffect(false);
        projectile.Destroy();
    }

    IEnumerator DebuffEnemy(GameObject enemy, Projectile proj)
    {
        if (!(bool) enemy && enemy.GetComponent<Enemy>() != null || !(bool) proj)
            yield break;
        var effect = new Effect(view.alterDebuffEffect);
        if (effect != null)
        {
            effect.StartEffect(enemy.transform.position, enemy.transform);
            if (!view.debuffedShips.ContainsKey(enemy))
                view.debuffedShips.Add(enemy, new Queue<Effect>());
            view.debuffedShips[enemy].Enqueue(effect);
        }
        // One changer instance is kept so that the same object can be removed from the Blast stat
        // when the debuff ends.
        IStatChanger changer = new StatChanger
        (
            view.settings.additionalBlastDamage,
            true, 1
        );
        enemy.GetComponent<RoleSystemInstance>().ShipStats[RoleSystemInstance.CalculatedStats.Blast.ToString()].
        AddChanger(changer);
        // The extra time compounds once per point of the role stat. With additionalDebuffTime 0.5
        // and a stat of 2 it goes 0.5, then 0.75, then 1.125.
        float time = view.settings.additionalDebuffTime;
        for (int i = 0; i < view.roleSystem.GetStat(view.settings.alterTimeStat); i++)
        {
            time += time * view.settings.additionalDebuffTime;
        }
        // Total wait is debuffTime times (1 + time). With debuffTime 2 and time 1.125 that is 2 +
        // 2.25 = 4.25 s.
        yield return new WaitForSeconds(view.settings.debuffTime + view.settings.debuffTime*time);
        // Returns early if this enemy no longer has an entry, and leaves the rest of the cleanup
        // undone.
        if (!view.debuffedShips.ContainsKey(enemy))
            yield break;
        if (effect != null)
            view.debuffedShips[enemy].Dequeue().StopEffect(false);
        // The entry is dropped once its last effect is gone, so later hits on that ship start a
        // new queue.
        if (view.debuffedShips[enemy].Count == 0)
            view.debuffedShips.Remove(enemy);
        
        enemy.GetComponent<RoleSystemInstance>().ShipStats[RoleSystemInstance.CalculatedStats.Blast.ToString()].
        RemoveChanger(changer);
    }
}
