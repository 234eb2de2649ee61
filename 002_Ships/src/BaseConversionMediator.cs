/*
 * Sets up the Conversion dominion, whose shield takes its color from a HUD color component and
 * passes that color to enemies that shoot it. StartRegister creates the HUD component, reads its
 * current color as the starting shield color, adds an Armor changer and subscribes ChangeColor.
 * OnRemove unsubscribes ChangeColor again. When an enemy projectile hits the shield, the shooter's
 * crystal is set to the current shield color.
 */
using Ships;
using SimpleSRP;
using System.Collections.Generic;
using UnityEngine;

public class BaseConversionMediator : BaseDominionMediator
{
    protected Dominions.Conversion conversion;

    protected virtual void RegisterDominion(Dominions.Conversion view)
    {
        conversion = view;
        RegisterShield(view);
    }

    protected override void StartRegister()
    {
        base.StartRegister();
        conversion.pSystem = new List<ParticleSystem>();
        conversion.colorHUD = Combat.Manager._settings.hudManager.AddColorHUDComponent();
        PSSpriteRenderer pSRend = GetComponentInChildren<PSSpriteRenderer>();

        if (pSRend)
        {
            pSRend.UpdateSpriteEffect(gameObject);
        }

        conversion.shieldColor = conversion.colorHUD.GetCurrentColor();

        conversion.roleSystem.ShipStats[RoleSystem.RoleSystemInstance.CalculatedStats.Armor.ToString()].AddChangerOnTop(new RoleSystem.StatChanger(conversion.settings.conversion.resistanceToDamage, count: 1));

        // Subscribing after the first read keeps shieldColor equal to each later HUD change until
        // OnRemove.
        conversion.colorHUD.changeColorAction += ChangeColor;
    }

    protected override void OnReuse()
    {
        base.OnReuse();
        PSSpriteRenderer pSRend = GetComponentInChildren<PSSpriteRenderer>();

        if (pSRend)
        {
            pSRend.StopDefaultPS();
        }
    }

    public override void OnRemove()
    {
        base.OnRemove();
        conversion.colorHUD.changeColorAction -= ChangeColor;
    }

    private void ChangeColor(EnemyColor color)
    {
        conversion.shieldColor = color;
        var ps = new List<ParticleSystem>();
        // Only particle systems below the first child of the dominion's transform are recolored,
        // each through SetColorHSV with 0.2f.
        foreach (var tr in conversion.transform.GetChild(0).GetComponentsInChildren<Transform>())
        {
            ps.AddRange(tr.GetComponentsInChildren<ParticleSystem>());
        }

        foreach (var pS in ps)
        {
            NewSetColorCommand.SetColorHSV(conversion.shieldColor, pS.transform, 0.2f);
        }
    }

    private void ChangeEnemyCristal(Enemy enemy)
    {
        enemy.setNewCrystal(conversion.shieldColor);
    }


    protected override void OnShieldAction(object projectile)
    {
        if (projectile is Weapons.EnemyProjectile)
        {
            Combat.Manager.enemyFormationView.ApplyAction((projectile as Weapons.EnemyProjectile).shooter, ChangeEnemyCristal);
        }
    }
}
