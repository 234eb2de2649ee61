/*
 * Gives the Liturgy shield one enemy color and weakens damage tied to that color. After a
 * half-second real-time delay the color is picked, the shield is tinted with it and
 * SpecialHalfDamage is registered; OnRemove unregisters it. Shield hits either cut an enemy
 * projectile's damage or hurt a touching enemy of that color.
 */
using Ships;
using SimpleSRP;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BaseLiturgyMediator : BaseDominionMediator
{
    protected Dominions.Liturgy liturgy;

    protected override void StartRegister()
    {
        base.StartRegister();
        StartCoroutine(WaitInitLiturgyShield());
        liturgy.roleSystem.ShipStats[RoleSystem.RoleSystemInstance.CalculatedStats.Armor.ToString()].AddChangerOnTop(new RoleSystem.StatChanger(liturgy.settings.liturgy.resistanceToDamage, count: 1));
    }

    public override void OnRemove()
    {
        base.OnRemove();
        Combat.Manager.damageManager.RemoveListener(SpecialHalfDamage);
    }

    private IEnumerator WaitInitLiturgyShield()
    {
        yield return new WaitForSecondsRealtime(0.5f);
        // Random.Range with integer bounds excludes the upper one, so the color index is 0 to 3.
        liturgy.shieldColor = (EnemyColor)Random.Range(0, 4);
        Combat.Manager.damageManager.AddListener(SpecialHalfDamage);
        transform.Find("Liturgy(Clone)").GetComponent<Renderer>().material.SetColor("_TintColor", ColorGiver.GetColor(liturgy.shieldColor));
    }

    private float SpecialHalfDamage(object dealer, float damage)
    {
        if (dealer is Weapons.EnemyProjectile)
        {
            if(ShipUtilities.isEnemyColorsEqual((dealer as Weapons.EnemyProjectile).shooterColor, liturgy.shieldColor))
            {
                // Example: damage 10 with a percentage of 0.3 becomes 10 - 3 = 7; other colors and
                // other dealer types pass through unchanged.
                damage -= damage * liturgy.settings.liturgy.liturgyPreserveDamagePercentage;
            }
        } else if (dealer is Enemy)
        {
            if (ShipUtilities.isEnemyColorsEqual((dealer as Enemy).shipColor, liturgy.shieldColor))
            {
                damage -= damage * liturgy.settings.liturgy.liturgyPreserveDamagePercentage;
            }
        }
        
        return damage;
    }

    protected override void OnShieldAction(object proj)
    {
        if (proj is Weapons.EnemyProjectile)
        {
            var enemyProj = proj as Weapons.EnemyProjectile;

            if (ShipUtilities.isEnemyColorsEqual(enemyProj.shooterColor, liturgy.shieldColor))
            {
                enemyProj.damage = enemyProj.damage - enemyProj.damage * liturgy.settings.liturgy.liturgyPreserveDamagePercentage;
            }
        }
        else
        {
            // Anything that is not an enemy projectile is treated as a HealthPoint whose object
            // carries an Enemy. On a color match, that enemy takes its current health times the
            // percentage, for example 50 × 0.3 = 15.
            var healthPoint = proj as HealthPoint;

            if (ShipUtilities.isEnemyColorsEqual(healthPoint.GetComponent<Enemy>().shipColor, liturgy.shieldColor))
            {
                Combat.Manager.enemyFormationView.TakeDamage(ship.gameObject, healthPoint.gameObject, healthPoint._healthPoints * liturgy.settings.liturgy.liturgyPreserveDamagePercentage);
            }
        }
    }
}
