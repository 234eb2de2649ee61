/*
 * When combat-end start fires, plays a player-side effect and starts an endless loop on
 * Combat.mono that heals every enemy in the formation and the player ship each second.
 */
using System.Collections;
using Ships;
using UnityEngine;

public class NaniteSwarms : WeatherCondition
{
    public override void Activate()
    {
        base.Activate();
        Combat.EndCombatStartSignal.AddListener(() =>
        {
            Combat.mono.StartCoroutine(RestoreHP());
        });
    }

    private IEnumerator RestoreHP()
    {
        Effect effect = new Effect(Combat.Manager._settings.effectManager.manager.GetEffectByName("NaniteSwarms", EffectManager.EffectHolder.Player));
        effect.StartEffect(Vector3.zero, 0, null);
        while(true)
        {
            // WaitForSecondsRealtime ignores Time.timeScale, so healing ticks continue even when
            // game time is slowed or paused.
            yield return new WaitForSecondsRealtime(1f);
            foreach (var en in Combat.Manager.enemyFormationView.enemies)
            {
                var healthPoint = en.GetComponent<HealthPoint>();
                if (healthPoint)
                {
                    // Heals 5% of maximum health per tick, for example 200 max gives 10 per
                    // second.
                    healthPoint.Heal(healthPoint.maxHeathPoints * 0.05f);
                }
            }

            // The ship is looked up again each tick; if none exists, that tick heals only enemies.
            Ship ship = FindObjectOfType<Ship>();
            if (ship)
            {
                var healthPoint = ship.GetComponent<HealthPoint>();
                if (healthPoint)
                {
                    healthPoint.Heal(healthPoint.maxHeathPoints * 0.05f);
                }
            }
        }
    }
}
