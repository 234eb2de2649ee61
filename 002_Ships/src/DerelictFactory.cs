/*
 * Once combat starts, spawns a random drone at a random screen point every 5 s, and buffs each
 * formation enemy according to its colour. SpawnEnemy loops forever on Combat.mono. OnStart waits
 * half a second, then gives every enemy its own coroutine that swaps the buff whenever that
 * enemy's colour changes. A permanent effect and a one-shot effect mark the condition.
 */
using System;
using System.Collections;
using Ships;
using UnityEngine;
using Acts;
using Random = UnityEngine.Random;

public class DerelictFactory : WeatherCondition
{
    /// <summary>
    /// The spawn effect template, cached at combat start and replayed at each new drone's position.
    /// </summary>
    private GameObject effect;
    /// <summary>
    /// The player ship, found at combat start and passed to every buff that is applied.
    /// </summary>
    private Ship ship;
    
    public override void Activate()
    {
        base.Activate();
        Combat.EndCombatStartSignal.AddListener(
            () =>
            {
                effect = Combat.Manager._settings.effectManager.manager.GetEffectByName("SpawnEnemy", EffectManager.EffectHolder.Enemy);
                ship = FindObjectOfType<Ship>();
                Combat.mono.StartCoroutine(SpawnEnemy());
                Combat.mono.StartCoroutine(OnStart());
                var e = new PermanentEffect(Combat.Manager._settings.effectManager.manager.GetEffectByName("DerelictFactory", EffectManager.EffectHolder.Player));
                e.StartEffect(Vector3.zero,null);
            }
        );
    }

    private IEnumerator SpawnEnemy()
    {
        while (true)
        {
            yield return new WaitForSeconds(5);
            // The int Range upper bound is exclusive, so any drone in the list may be picked.
            var k = Random.Range(0, Combat.Manager.dronesShips.enemies.Count);
            CreateEnemy(RandomPosition(),k);
            
        }
    }

    private Vector3 RandomPosition()
    {
        // X falls between 10% and 90% of screen width and Y between 25% and 90% of screen height.
        // The Vector2 cast drops the world Z, so spawns sit at Z 0.
        return (Vector2)Camera.main.ScreenToWorldPoint(new Vector3(Random.Range(Screen.width*0.1f, Screen.width * 0.9f), Random.Range(Screen.height*0.25f, Screen.height*0.9f),0));
    }
    
    private void CreateEnemy(Vector3 pos, int _enemiesCount)
    {
        new Effect(effect).StartEffect(pos);
        // A drone named Temperance is swapped for its neighbour in the list: index 3 becomes 2,
        // and index 0 becomes 1.
        if (Combat.Manager.dronesShips.enemies[_enemiesCount].name == "Temperance")
        {
            if(_enemiesCount>0)
                _enemiesCount--;
            else
                _enemiesCount++;
        }
        // New enemies take this object's rotation.
        var poolEnemyVo = new PoolEnemyVO(Combat.Manager.dronesShips.enemies[_enemiesCount], pos, transform.rotation, 0, (en) => { }, null, null, null, null);
        Combat.CreateEnemySignal.Dispatch (poolEnemyVo);
    }

    private IEnumerator OnStart()
    {
        yield return new WaitForSeconds(0.5f);
        var buffsSettings = Common.manager.constantSetupScriptable.actsSettings.powerOfOpression;
        OpressionBuffsSettings settings = new OpressionBuffsSettings(buffsSettings.BlueBuffMultiplier, buffsSettings.RedBuffMultiplier,
            buffsSettings.YellowBuffMultiplier, buffsSettings.GreenBuffMultiplier);
        
        var f = GameObject.FindObjectOfType<EnemyFormationView>();
        // Each enemy hosts its own buff coroutine, so the coroutine stops when that enemy's
        // GameObject stops.
        f.ApplyToAll(0, (en) =>
        {
            en.StartCoroutine(ActionOnEnemyShip(en));
        });
        // This local shadows the field, which keeps the spawn effect.
        var effect = new Effect(Combat.Manager._settings.effectManager.manager.GetEffectByName("PowerOfOppression", EffectManager.EffectHolder.Enemy));
        effect.StartEffect(Vector3.zero);
    }

    private IEnumerator ActionOnEnemyShip(Enemy enemy)
    {
        var currentColor = enemy.shipColor;
        switch (currentColor)
        {
            // Hoar enemies get no buff, and their coroutine ends at once.
            case EnemyColor.hoar:
                yield break;
            default:
                var currentBuff = RightBuff(currentColor);
                currentBuff.Apply(enemy, ship);
                while (true)
                {
                    // Waits for a colour change, then removes the old buff and applies the one
                    // matching the new colour.
                    yield return new WaitWhile(() => enemy.shipColor == currentColor);
                    currentBuff.Remove(enemy, null);
                    currentColor = enemy.shipColor;
                    currentBuff = RightBuff(currentColor);
                    currentBuff.Apply(enemy, ship);
                }
        }
    }

    /// <summary>
    /// Returns a new buff instance on every call. Hoar maps to null, and any colour not listed
    /// throws.
    /// </summary>
    private IOpressionBuff RightBuff(EnemyColor color)
    {
        switch (color)
        {
            case EnemyColor.blue:
                return new BlueBuff();
            case EnemyColor.green:
                return new GreenBuff();
            case EnemyColor.red:
                return new RedBuff();
            case EnemyColor.yellow:
                return new YellowBuff();
            case EnemyColor.purple:
                return new PurpleBuff();
            case EnemyColor.hoar:
                return null;
            default:
                throw new Exception("Try to install buff for inassistant color");
        }
    }
}
