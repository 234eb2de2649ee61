/*
 * When combat starts, enemies heal from blast damage, an effect plays at the origin and half the
 * enemy formation is recoloured purple. The recolouring coroutine runs on Combat.mono rather than
 * on this object.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Ships;
using UnityEngine;
using Random = UnityEngine.Random;

public class ConcentratedDarkMatter : WeatherCondition
{
    public override void Activate()
    {
        base.Activate();
        Combat.EndCombatStartSignal.AddListener(
            () =>
            {
                Combat.Manager.enemyFormationView.blastDamage += (receiver, dmg) =>
                {
                    // The receiver heals by exactly the damage it was dealt, so a 20-point blast
                    // gives back 20 HP.
                    receiver.GetComponent<HealthPoint>().Heal(dmg);
                };
                var effect = new Effect(Combat.Manager._settings.effectManager.manager.GetEffectByName("ConcentratedDarkMatter", EffectManager.EffectHolder.Player));
                effect.StartEffect(Vector3.zero);
                Combat.mono.StartCoroutine(PaintHalfEnemiesPurple());
            }
        );
    }

    internal static IEnumerator PaintHalfEnemiesPurple()
    {
        // Waits 0.1 s before reading the enemy list.
        yield return new WaitForSeconds(0.1f);
        var i = 0;
        // Integer division rounds down: 7 enemies give 3 purple, 1 enemy gives none, and an empty
        // formation skips the loop.
        var leng = Combat.Manager.enemyFormationView.enemies.Count / 2;
        List<int> indexes = new List<int>();
        while (i < leng)
        {
            var r = Random.Range(0, Combat.Manager.enemyFormationView.enemies.Count);
            // Indices already picked are drawn again until a new one comes up. Since the target is
            // at most half the count, an unused index always remains.
            if (!indexes.Contains(r))
            {
                Combat.Manager.enemyFormationView.enemies[r].setNewCrystal(EnemyColor.purple);
                indexes.Add(r);
                i++;
            }
        }
    }
}
