/*
 * Drives a power that fires coloured projectiles: one main shot straight up, and an alternative
 * pair whose colours step through the enemy colours. The typed Parable view is handed to
 * BasePowerMediator, so SetUp, the fire signals and the collision manager all end up calling the
 * overrides here. Colour is read from view.nextColor at fire time and carried on the projectile.
 * On enemy hits it either sets the enemy's crystal or is compared with the enemy's colour to
 * choose bonus damage. Alternative projectiles bounce off the side borders and are removed at the
 * top one.
 */
using Ships;
using UnityEngine;
using Weapons;

public class BaseParableMediator : BasePowerMediator
{
    protected Parable view;

    /// <summary>
    /// Passes the typed view to the base registration, which stores it and wires its signals, so
    /// view has to be assigned before this runs.
    /// </summary>
    protected virtual void RegisterPower()
    {
        base.RegisterPower(view);
    }

    public override void SetUp(bool isFirst)
    {
        base.SetUp(isFirst);
        // base.SetUp has already called GetAdditionalSettings, so view.settings is filled before
        // the colour HUD is attached.
        view.colorHUD = FindObjectOfType<HUDManager>().AddColorHUDComponent();
    }

    protected override void GetAdditionalSettings(WeaponSetup settings)
    {
        view.settings = settings.additionalWeaponSetup.parable;

        // Adds a stack only when the achievement already reports done.
        if (Achievements.AchievementManager.Instance.IsAchievementDone("PUZZLES_ACH"))
            Achievements.AchievementManager.Instance.AddStacksToAchievement("PUZZLES_ACH", 1);

        view.alterMatchHit = Common.manager.SFXManager.playerSpecial.powerSFX.parableMatchHit;
    }

    protected override void MainProjectileHitEffect(Projectile proj)
    {
    }

    protected override void AlterProjectileHitEffect(Projectile proj)
    {
    }

    protected override void FirstShoot()
    {
        // This is the base gate without its null check on view.mainShoot. The Main key must be
        // unblocked, and energy is spent only when that passes. The missile sound plays after the
        // shot here.
        if (!view.ship.blockEquipment[view.GetType().ToString() + "Main"] && view.energy.SpendEnergy(view.mainProjectile.shotCost))
        {
            view.mainShoot().isRight = view.IsRight;
            if (view.playerSFX != null)
                Common.manager.SFXManager.PlaySound(view.playerSFX.mainMode.GetMissleSound());
            FireAnim();
        }
    }

    public override void MainShoot(ProjectileVO vo)
    {
        var col = view.nextColor;
        var pools = new PoolProjectileVo(view.settings.mainProjectile, transform, 1);
        // pools.newProjectile is read right after dispatch, so the listener must fill it
        // synchronously.
        Combat.CreateProjectileSignal.Dispatch(pools);
        Projectile projectile = pools.newProjectile;
        projectile.hitEffect = view._mainProjectileHitEffect;
        projectile.needSetColor = true;

        projectile.SetColor(col, false);
        // Children are recoloured while the projectile is inactive, and it is re-enabled only
        // after every child transform has its HSV and direct colour set.
        projectile.gameObject.SetActive(false);
        foreach (var item in projectile.GetComponentsInChildren<Transform>())
        {
            NewSetColorCommand.SetColorHSV(col, item, 1f);
            NewSetColorCommand.SetColor(col, item, true, 50);
        }
            
        projectile.gameObject.SetActive(true);

        projectile.SetProjectileUp(transform.position);
        projectile.GetComponent<Rigidbody2D>().velocity = Vector3.up * view.mainProjectile.speed;

        vo.projectile = projectile;
    }

    public override void AlterShoot(ProjectileVO vo)
    {
        var col = view.nextColor;
        // Two projectiles per press. Example: alterAngle 30 with isLastWasRight true gives offsets
        // +15 then -15 and leaves the flag true again, so every press starts with +15.
        for (int i = 0; i < 2; i++)
        {
            var offset = view.isLastWasRight ? view.settings.alterAngle / 2 : -view.settings.alterAngle / 2;
            view.isLastWasRight = !view.isLastWasRight;

            var pools = new PoolProjectileVo(view.settings.alterProjectile, transform, 1);
            Combat.CreateProjectileSignal.Dispatch(pools);
            Projectile projectile = pools.newProjectile;
            projectile.hitEffect = view._alterProjectileHitEffect;
            projectile.needSetColor = true;

            projectile.isRight = view.IsRight;
            projectile.SetProjectileUp(transform.position);
            projectile.SetColor(col, false);
            
            // Only the hue of the shot colour is used below. Each gradient key keeps its own
            // saturation, brightness and time, and the alpha keys stay unchanged.
            var hsbColor = new HSBColor(ColorGiver.GetColor(col));

            foreach (var item in projectile.GetComponentsInChildren<ParticleSystem>())
            {
                ParticleSystem.ColorOverLifetimeModule colorOverTime = item.colorOverLifetime;
                Gradient grad = colorOverTime.color.gradient;

                int l = grad.colorKeys.Length;
                GradientColorKey[] newKeys = new GradientColorKey[l];

                for (int j = 0; j < l; j++)
                {
                    var key = grad.colorKeys[j];
                    var hsb = new HSBColor(key.color);
                    hsb.h = hsbColor.h;
                    key.color = hsb.ToColor();
                    newKeys[j] = key;
                }
                grad.SetKeys(newKeys, grad.alphaKeys);
                // The edited gradient is written back through the module so the particle system
                // receives it.
                colorOverTime.color = grad;
            }

            foreach (var item in projectile.GetComponentsInChildren<TrailRenderer>())
                item.material.SetColor("_TintColor", ColorGiver.GetColor(col));
            projectile.transform.parent = view.bulletsParent;
            projectile.transform.Rotate(0, 0, offset);
            projectile.GetComponent<Rigidbody2D>().velocity = view.GetVelocityVector(offset, view.alterProjectile.speed);

            // Each pass overwrites vo.projectile, so the caller gets the second projectile.
            vo.projectile = projectile;

            // Steps to the next enemy colour and replaces purple with red, so the second
            // projectile never gets purple from this step.
            col = (EnemyColor)((int)col + 1);
            if (col == EnemyColor.purple)
                col = EnemyColor.red;
        }
    }

    protected override void MainEX()
    {
        view.mainCollisionAction += (GameObject en) =>
        {
        };
    }

    protected override void AlternativeEX()
    {

    }

    protected override void MainProjectileActionWhenCollideWithEnemyShip(Collider2D col, Projectile projectile)
    {
        // Before damage, the first LazyLoad found in the scene is removed, along with a WindZone
        // among its parent's children if there is one.
        var ramp = FindObjectOfType<LazyLoad>();
        if (ramp != null)
        {
            Destroy(ramp.transform.parent.GetComponentInChildren<WindZone>());
            Destroy(ramp);
        }
            
        Combat.Manager.enemyFormationView.TakeDamage(view.ship.gameObject, col.gameObject, GetDamage(view.mainProjectile.baseDamage));
        view.mainCollisionAction?.Invoke(col.gameObject);
        // The enemy's crystal is set to the projectile's colour.
        Combat.Manager.enemyFormationView.ApplyAction(col.gameObject, (Enemy en) => en.setNewCrystal(projectile.color));

        projectile.Destroy();
    }

    protected override void AlterProjectileActionWhenCollideWithEnemyShip(Collider2D col, Projectile projectile)
    {
        var enemy = col.GetComponent<Enemy>();
        float damage;
        
        // A match is either equal colours under ShipUtilities.isEnemyColorsEqual or any purple
        // enemy. A match deals alterBonusDamage and plays the match sound; anything else deals the
        // alter mode's base damage. GetDamage scales both.
        if (ShipUtilities.isEnemyColorsEqual(projectile.color, enemy.shipColor) || enemy.shipColor == EnemyColor.purple)
        {
            damage = GetDamage(view.settings.alterBonusDamage);
            Achievements.AchievementManager.Instance.AddStacksToAchievement("PUZZLES_ACH", 0);
            Common.manager.SFXManager.PlaySound(view.alterMatchHit);
        }
        
        else
        {
            damage = GetDamage(view.alterProjectile.baseDamage);
            Achievements.AchievementManager.Instance.AddStacksToAchievement("PUZZLES_ACH", 1, false);
        }

        Combat.Manager.enemyFormationView.TakeDamage(view.ship.gameObject, col.gameObject, damage);

        projectile.Destroy();
    }

    protected override void AlterProjectileActionWhenCollideWithBorder(Collider2D col, Projectile projectile)
    {
        // The border named Up removes the projectile; any other border reflects it.
        if (col.gameObject.name == "Up")
        {
            projectile.Destroy();
            return;
        }

        var velocity = projectile.GetComponent<Rigidbody2D>().velocity;

        // The horizontal speed is pointed toward x = 0 instead of negated, so a repeated contact
        // cannot flip it back outward. Example: at x = 3, velocity (4, 5) becomes (-4, 5), and a
        // second contact still gives (-4, 5).
        if (projectile.transform.position.x > 0)
            velocity.x = -Mathf.Abs(velocity.x);
        else
            velocity.x = Mathf.Abs(velocity.x);

        projectile.GetComponent<Rigidbody2D>().velocity = velocity;
    }
}
