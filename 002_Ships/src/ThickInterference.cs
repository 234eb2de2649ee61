/*
 * Activate places 4 to 6 permanent effects at random points within the central 80% of the screen
 * right away. When combat-end start fires, each current and later-spawned enemy, once its health
 * is initialised, gets doubled maximum health and a damage hook that gives each hit a 3% chance of
 * dealing the target's full current health.
 */
using System;
using System.Collections;
using Ships;
using UnityEngine;

public class ThickInterference : WeatherCondition
{
    public override void Activate()
    {
        base.Activate();
        Combat.EndCombatStartSignal.AddListener(() =>
        {
            foreach (Enemy en in Combat.Manager.enemyFormationView.enemies)
            {
                Combat.mono.StartCoroutine(AddHP(en));
            }
            // Binds the PoolEnemyVO overload, which starts the same coroutine for each spawned
            // enemy.
            Combat.CreateEnemySignal.AddListener(AddHP);
        });
        var effect = Combat.Manager._settings.effectManager.manager.GetEffectByName("ThickInterference", EffectManager.EffectHolder.Player);
        PermanentEffect _effect = new PermanentEffect(effect);

        // The bound is redrawn on every check, so the first four passes always run and at most six
        // do: 4 effects with chance 1/3, 5 with 4/9, 6 with 2/9.
        for (int i = 0; i < UnityEngine.Random.Range(4,7); i++)
        {
            var x = UnityEngine.Random.Range(Screen.width * 0.1f, Screen.width * 0.9f);
            var y = UnityEngine.Random.Range(Screen.height * 0.1f, Screen.height * 0.9f);
            var vector = new Vector2(x, y);
            _effect.StartEffect(Camera.main.ScreenToWorldPoint(vector), null);
        }
    }

    void TakeDamage(TakeDamageVO obj)
    {
        // Values 0 to 99, so three of them pass: 3%.
        if (UnityEngine.Random.Range(0, 100) < 3)
        {
            // Replaces the damage with the taker's current health points.
            obj.damage = obj.taker.GetComponent<HealthPoint>()._healthPoints;
        }
    }

    void AddHP(PoolEnemyVO poolEnemyVO)
    {
        var enemy = poolEnemyVO.newGameObject.GetComponent<Enemy>();
        Combat.mono.StartCoroutine(AddHP(enemy));
    }
    
    private IEnumerator AddHP(Enemy enemy)
    {
        // Waits until the health component exists and reports it is initialised.
        yield return new WaitWhile(() => enemy.healthPoint == null || !enemy.healthPoint.IsInit);
        // For example 150 becomes 300.
        enemy.healthPoint.setMaxHP(enemy.healthPoint.maxHeathPoints * 2f);
        enemy.TakeDamageSignal.AddListenerTop(TakeDamage);
    }
}
