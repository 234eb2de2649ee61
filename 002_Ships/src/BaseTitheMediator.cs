/*
 * Runs the Tithe power. Main fire shoots a plain projectile; a hit deals base damage, then either
 * restores spirit (when TakeDamage returns true) or runs mainEX, which swaps the enemy's crystal
 * between red and blue or green and yellow. Alter fire takes the next HUD color, shoots a colored
 * projectile and waits for the alter key to be released or for the projectile to leave the top of
 * the screen, then swaps the projectile for a cloud. The cloud checks its area every second and
 * damages enemies of its color, or purple ones, by a share of their health. Only one cloud exists
 * at a time, and isCloudInstantiateThisFrame keeps a single alter shot from making two clouds.
 */
using System.Collections;
using System.Collections.Generic;
using static Common;
using static Combat;
using UnityEngine;
using Ships;
using InControl;
using RoleSystem;
using Weapons;

public class BaseTitheMediator : BasePowerMediator
{
    protected Tithe view;
    
    protected virtual void RegisterPower()
    {
        base.RegisterPower(view);
    }
    
    protected override void GetAdditionalSettings(WeaponSetup settings)
    {
        view.settings = settings.additionalWeaponSetup.tithe;
        // Cloud hits reported as "EnemyBonus" at this side's power location go to
        // CloudActionWhenCollideWithEnemyShip; the last callback does nothing.
        Combat.Manager.collisionManager.AddListener("EnemyBonus", CloudActionWhenCollideWithEnemyShip,
            view.IsRight
                ? Weapons.Power.PowerLocation.RightPower
                : Weapons.Power.PowerLocation.LeftPower, pr => { }
        );

        // The empty handler keeps alterEX non-null, since invoking a null Action at the cloud hit
        // would throw.
        view.alterEX += () => { };
        view.mainEX += SetColorEnemy;

        view.enemyMask = LayerMask.GetMask("Enemy");
        view.beamEffect =
            Manager._settings.effectManager.manager.GetEffectByName("PenanceBeam",
                EffectManager.EffectHolder.Player);
        view._mainProjectileHitEffect =
            Manager._settings.effectManager.manager.GetEffectByName("TitheMainHit",
                EffectManager.EffectHolder.Player);

        view.penanceBeam = ShipConstructor.CreateLoopSource(gameObject, Common.manager.SFXManager.source,
            view.playerSFX.alterMode.GetHitSound());

        // Creates the color HUD whose GetNextColor supplies Tithe.getColor for alter shots.
        view.hud = FindObjectOfType<HUDManager>().AddColorHUDComponent();
        view.healthPoint = view.ship.GetComponent<HealthPoint>();
    }

    protected override void FirstShoot()
    {
        var takeDamageParams = new TakeDamageVO(null, null, view.mainProjectile.shotCost, EffectManager.EffectHolder.Player, false, "");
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
        var poolProjectileVo = new PoolProjectileVo(view.settings.mainProjectile, transform);
        Combat.CreateProjectileSignal.Dispatch(poolProjectileVo);
        var projectile = poolProjectileVo.newProjectile;
        projectile.SetProjectileUp(transform.position);
        projectile.transform.parent = view.bulletsParent;
        // Ten-second lifetime, in case the projectile hits nothing.
        projectile.Destroy(projectile.gameObject, 10f);
        projectile.GetComponent<Rigidbody2D>().velocity = Vector3.up * view.mainProjectile.speed;
        vo.projectile = projectile;
    }

    public override void AlterShoot(ProjectileVO vo)
    {
        // A new alter shot first removes any existing cloud, so at most one is active.
        if ((bool) view.cloudInstance)
            Destroy(view.cloudInstance.gameObject);

        // getColor asks the HUD for its next color on every read, so it is read once and reused
        // for every part of this projectile.
        var enemyColor = view.getColor;

        var poolProjectileVo = new PoolProjectileVo(view.settings.alterProjectile, transform);
        Combat.CreateProjectileSignal.Dispatch(poolProjectileVo);
        var projectile
            = poolProjectileVo.newProjectile;
        projectile.hitEffect = view._alterProjectileHitEffect;

        projectile.SetProjectileUp(transform.position);
        projectile.transform.parent = view.bulletsParent;
        projectile.GetComponent<Rigidbody2D>().velocity = Vector3.up * view.alterProjectile.speed;
        NewSetColorCommand.SetColorHSV(enemyColor, projectile.transform.GetChild(0).GetChild(0));
        NewSetColorCommand.SetColorHSV(enemyColor, projectile.transform.GetChild(0).GetChild(1));
        projectile.SetColor(enemyColor, projectile.transform.GetChild(0).GetChild(2));
        StartCoroutine(CheckForAlterButton(projectile));
        vo.projectile = projectile;
    }

    IEnumerator CheckForAlterButton(Projectile proj)
    {
        // Turns off the projectile's collider while it flies and waits for the key.
        proj.GetComponent<Collider2D>().enabled = false;
        // Unsubscribes alter fire until this wait ends, so pressing again cannot launch a second
        // projectile; it is added back at the end.
        view.alterShoot -= view.AlternativeShoot;
        var controls = Controls.Instance.controlActions;
        // With IsSwitchPower set, the key on this power's own side is watched; otherwise the
        // opposite side's alter key is used.
        var tryKey = CombatPlayerHotKeyView.IsSwitchPower
            ? view.IsRight ? controls.rightAlterPower : controls.leftAlterPower
            : view.IsRight ? controls.leftAlterPower : controls.rightAlterPower;
        // Falls back to rightPower when the chosen key was not pressed this frame.
        if (!tryKey.WasPressed)
            tryKey = controls.rightPower;

        // The wait ends when the projectile passes 110% of the screen height (for example 1188 px
        // on a 1080 px screen) or when the watched key is released.
        yield return new WaitUntil(() =>
        {
            var pos = Camera.main.WorldToScreenPoint(proj.transform.position);
            if (pos.y > Screen.height*1.1f)
                return true;
            return tryKey.WasReleased;
        });
        
        // CreateCloud sets the flag, so a cloud already made by a collision is not made twice; the
        // flag is cleared afterward for the next shot.
        if (!view.isCloudInstantiateThisFrame) 
            CreateCloud(proj);
        view.alterShoot += view.AlternativeShoot;
        view.isCloudInstantiateThisFrame = false;
    }

    /// <summary>
    /// Loops every second for as long as the cloud object exists, because the coroutine runs on the
    /// cloud and ends when it is destroyed.
    /// </summary>
    IEnumerator TitheDamage(BoxCollider2D cloud)
    {
        // The origin is taken from the collider offset and position before the collider is turned
        // off; the box size uses cloudSize times 1.2, the same scale CreateCloud applies.
        var boxOrigin = Vector2.Scale(cloud.offset, cloud.transform.localScale) + (Vector2) cloud.transform.position;
        var boxBounds = Vector2.Scale(cloud.size, view.settings.cloudSize) * 1.2f;
        // With the collider off, damage comes only from this periodic box check.
        cloud.enabled = false;
        var proj = cloud.GetComponent<Projectile>();

        while (true)
        {
            foreach (var hit2D in Physics2D.BoxCastAll(boxOrigin, boxBounds, 0,
                Vector2.up, 0, view.enemyMask))
            {
                CloudActionWhenCollideWithEnemyShip(hit2D.collider, proj);
            }
            yield return new WaitForSeconds(1f);
        }
    }

    private void CreateCloud(Projectile proj)
    {
        // The projectile may already be destroyed by the time the wait ends.
        if (!(bool) proj)
            return;
        var poolProjectileVo = new PoolProjectileVo(view.settings.cloud, transform);
        Combat.CreateProjectileSignal.Dispatch(poolProjectileVo);
        view.cloudInstance = poolProjectileVo.newProjectile;
        view.cloudInstance.SetProjectileUp(proj.transform.position);
        view.cloudInstance.isRight = view.IsRight;
        view.cloudInstance.transform.SetParent(view.bulletsParent);
        view.isCloudInstantiateThisFrame = true;
        view.cloudInstance.SetColor(proj.color, view.cloudInstance.transform.GetChild(0), 60);

        NewSetColorCommand.SetColorHSV(proj.color, view.cloudInstance.transform.GetChild(0).GetChild(0), 0.1f);
        NewSetColorCommand.SetColorHSV(proj.color, view.cloudInstance.transform.GetChild(0).GetChild(1), 0.1f);
        NewSetColorCommand.SetColorHSV(proj.color, view.cloudInstance.transform.GetChild(0).GetChild(2), 0.1f);
        NewSetColorCommand.SetColorHSV(proj.color, view.cloudInstance.transform.GetChild(0).GetChild(3), 0.1f);
        view.cloudInstance.SetColor(proj.color, view.cloudInstance.transform.GetChild(0).GetChild(4), 60);

        // With cloudSize (2, 1) the scale is (2.4, 1.2), and z copies x, giving (2.4, 1.2, 2.4).
        var scale = new Vector2(view.settings.cloudSize.x, view.settings.cloudSize.y) * 1.2f;
        view.cloudInstance.transform.localScale = new Vector3(scale.x, scale.y, scale.x);

        // Wind zones grow by the larger axis, 2.4 in that example.
        var max = Mathf.Max(scale.x, scale.y);
        foreach (var windZone in view.cloudInstance.GetComponentsInChildren<WindZone>())
        {
            windZone.radius = windZone.radius*max;
            windZone.windMain = windZone.windMain*max;
        }

        view.cloudInstance.StartCoroutine(TitheDamage(view.cloudInstance.GetComponent<BoxCollider2D>()));
        // The cloud has copied the projectile's position and color, so the projectile is no longer
        // needed.
        Destroy(proj.gameObject);
    }

    protected override void MainEX()
    {
    }

    protected override void AlternativeEX()
    {
    }

    protected override void MainProjectileActionWhenCollideWithEnemyShip(Collider2D col, Projectile projectile)
    {
        // The bool that TakeDamage returns chooses the branch: true restores spirit, false runs
        // mainEX on the enemy.
        if (Manager.enemyFormationView.TakeDamage(view.ship.gameObject, col.gameObject,
            GetDamage(view.mainProjectile.baseDamage)))
        {
            RestoreSpirit(view.ship.GetComponent<Spirit>());
        }
        else
        {
            view.mainEX?.Invoke(col.gameObject.GetComponent<Ships.Enemy>());   
        }
        
        var effect = new Effect(view._mainProjectileHitEffect);
        effect.StartEffect(projectile.transform.position, 0);
        projectile.Destroy();
    }

    void RestoreSpirit(Spirit _spirit)
    {
        _spirit.AddSpirit(view.settings.restoreSpiritCount);
    }

    protected override void AlterProjectileActionWhenCollideWithEnemyShip(Collider2D col, Projectile projectile)
    {
        CreateCloud(projectile);
    }
    
    private void CloudActionWhenCollideWithEnemyShip(Collider2D col, Projectile proj)
    {
        // A hit counts only if the enemy's color matches the cloud's color or the enemy is purple;
        // the collider must carry an Enemy component.
        if (col.GetComponent<Enemy>().shipColor == proj.color ||
            col.GetComponent<Enemy>().shipColor == EnemyColor.purple)
        {
            view.alterEX();
            AlterProjectileHitEffect(proj);
            // Damage is the enemy's health times alterDamageForHealth before GetDamage: 200 health
            // at 0.1 gives 20.
            if ((bool) col.GetComponent<HealthPoint>())
                Manager.enemyFormationView.TakeDamage(view.ship.gameObject, col.gameObject,
                    GetDamage(col.GetComponent<HealthPoint>()._healthPoints * view.settings.alterDamageForHealth));
        }
    }
    
    void SetColorEnemy(Enemy enemy)
    {
        // Red and blue swap, as do green and yellow; any other color is left unchanged.
        switch (enemy.shipColor)
        {
            case EnemyColor.red:
                enemy.setNewCrystal(EnemyColor.blue);
                break;
            case EnemyColor.green:
                enemy.setNewCrystal(EnemyColor.yellow);
                break;
            case EnemyColor.blue:
                enemy.setNewCrystal(EnemyColor.red);
                break;
            case EnemyColor.yellow:
                enemy.setNewCrystal(EnemyColor.green);
                break;
            default:
                return;
        }
    }
}
