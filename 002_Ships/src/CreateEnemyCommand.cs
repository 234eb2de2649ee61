/*
 * Spawns one pooled enemy as a coroutine. It refuses when the formation is full, fills missing
 * stat changers with the formation's defaults, and parents the object under the formation. After
 * one frame it picks a color, sets the enemy up, and registers it with both callbacks and the five
 * managers.
 */
using Ships;
using System.Collections;
using UnityEngine;

public class CreateEnemyCommand
{
    public void Execute(PoolEnemyVO voEnemy)
    {
        Common.mono.StartCoroutine(ICreateEnemy(voEnemy));
    }
    public IEnumerator ICreateEnemy(PoolEnemyVO voEnemy)
    {
        // The cap is checked before the wait, but the enemy is listed right after reuse, so later
        // spawns in the same frame already count it.
        if (Combat.Manager.enemyFormationView.enemies.Count >= Combat.Manager.enemyFormationView.maxEnemiesOnLevel)
            yield break;
        if (voEnemy.speedChanger == null)
            voEnemy.speedChanger = Combat.Manager.enemyFormationView.defaultSpeedChanger;

        if (voEnemy.damageChanger == null)
            voEnemy.damageChanger = Combat.Manager.enemyFormationView.defaultDamageChanger;

        if (voEnemy.healthChanger == null)
            voEnemy.healthChanger = Combat.Manager.enemyFormationView.defaultHealthChanger;

        if (voEnemy.attackSpeed == null)
            voEnemy.attackSpeed = Combat.Manager.enemyFormationView.defaultShootRateChanger;

        
        PoolObjectVO tmpVo = new PoolObjectVO(voEnemy.enemyPrefab.gameObject, voEnemy.position, Quaternion.identity, null, 1);
        Common.ReuseObjectInPoolSignal.Dispatch(tmpVo);
        Enemy enemy = tmpVo.newGameObject.GetComponent<Enemy>();
        enemy.transform.SetParent(Combat.Manager.enemyFormationView.transform);
        Combat.Manager.enemyFormationView.enemies.Add(enemy);
        voEnemy.newGameObject = tmpVo.newGameObject;

        // Set-up waits until the end of the frame; until then the enemy is already listed and
        // parented.
        yield return new WaitForEndOfFrame();

        EnemyColor color;
        if (voEnemy.color == EnemyColor.Null)
        {
            // Integer Random.Range excludes its upper bound, so 0..99 is drawn and a
            // chancePurpleShip of 25 gives purple on 25 of the 100 values. Otherwise a value from
            // 0 to 3 is drawn evenly.
            if (UnityEngine.Random.Range(0, 100) < voEnemy.chancePurpleShip)
            {
                color = EnemyColor.purple;
            }
            else
            {
                color = (EnemyColor)UnityEngine.Random.Range(0, 4);
            }
        }
        else
        {
            color = voEnemy.color;
        }
        enemy.SetUp(voEnemy.speedChanger, voEnemy.damageChanger, voEnemy.healthChanger, voEnemy.attackSpeed, Combat.Manager.enemyFormationView.droneSettings, Common.manager.SFXManager, color);
        voEnemy.additionalAction.Invoke(enemy);
        Combat.Manager.enemyFormationView.createEnemyAction.Invoke(enemy);

        LoversManager.instance.AddEnemy(enemy);
        JusticeManager.instance.AddEnemy(enemy);
        HermitManager.instance.AddEnemy(enemy);
        DevilManager.instance.AddEnemy(enemy);
        EmperorManager.instance.AddEnemy(enemy);



    }
}
