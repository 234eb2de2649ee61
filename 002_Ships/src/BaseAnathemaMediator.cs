/*
 * Sets up the Anathema dominion on a player ship and turns shield hits by enemy projectiles into
 * counter-damage against the shooter. RegisterDominion stores the view and passes it to
 * RegisterShield, which leads into StartRegister. StartRegister moves the child sprites to the
 * TopEffects layer, fixes the damage sound and adds Armor and Structure changers. Each later
 * shield event arrives in OnShieldAction.
 */
using Ships;
using UnityEngine;

public class BaseAnathemaMediator : BaseDominionMediator
{
    protected Dominions.Anathema anathema;

    protected virtual void RegisterDominion(Dominions.Anathema view)
    {
        anathema = view;
        RegisterShield(view);
    }

    protected override void StartRegister()
    {
        base.StartRegister();

        PSSpriteRenderer pSRend = GetComponentInChildren<PSSpriteRenderer>();
        
        if(pSRend)
        {
            pSRend.UpdateSpriteEffect(gameObject);
        }

        foreach (var sr in GetComponentsInChildren<SpriteRenderer>())
        {
            if (sr)
            {
                sr.sortingLayerName = "TopEffects";
            }
        }

        // Replaces the role system the base assigned with the first one found on this object or a
        // parent, so the stat changers below land on that instance.
        anathema.roleSystem = GetComponentInParent<RoleSystem.RoleSystemInstance>();
        anathema.damageSFX = Common.manager.SFXManager.playerSpecial.dominionsSFX.anathemaDamageSFX;


        anathema.roleSystem.ShipStats[RoleSystem.RoleSystemInstance.CalculatedStats.Armor.ToString()].AddChangerOnTop(new RoleSystem.StatChanger(anathema.settings.anathema.resistanceToDamage, count: 1));
        anathema.roleSystem.ShipStats[RoleSystem.RoleSystemInstance.CalculatedStats.Structure.ToString()].AddChangerOnTop(new RoleSystem.StatChanger(anathema.settings.anathema.additionalStructure, count: 1));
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

    protected override void OnShieldAction(object proj)
    {
        if (proj is Weapons.EnemyProjectile)
        {
            Common.manager.SFXManager.PlaySound(anathema.damageSFX);
            Weapons.EnemyProjectile enemyProj = proj as Weapons.EnemyProjectile;
            // The sound and the achievement stacks happen for every enemy projectile, but the
            // damage and effects need a shooter that still exists and is active.
            if (enemyProj && enemyProj.shooter != null && enemyProj.shooter.activeSelf)
            {
                Combat.Manager.enemyFormationView.TakeDamage(ship.gameObject, enemyProj.shooter, GetDamage(anathema.settings.anathema.damage));
                // Two separate effect instances are built from the same key, one played at the
                // shooter and one at this ship.
                new Ships.Effect(Combat.Manager._settings.effectManager.manager.GetEffectByName(anathema.collisionEffectKey, EffectManager.EffectHolder.Player)).StartEffect(enemyProj.shooter.transform.position);
                new Ships.Effect(Combat.Manager._settings.effectManager.manager.GetEffectByName(anathema.collisionEffectKey, EffectManager.EffectHolder.Player)).StartEffect(transform.position);
            }
            Achievements.AchievementManager.Instance.AddStacksToAchievement("MARANATHA_ACH");
        }
    }
}
