/*
 * Spawns two yellow enemies at y 6.9, x -1.2 and 1.2, with a spawn effect each. One second later,
 * every enemy from index Count / 2 upward gets a max HP and HP of 1000, and after one more second
 * completion is reported.
 */
using static Combat;
using Ships;
using System.Collections;
using System.Collections.Generic;
using strange.extensions.pool.api;
using UnityEngine;

//Появление врага 3 ряда
public class Tutorial3SpawnEnemyYellowCommand : TutorialCommand
{
    private EnemyFormationView enemyFormation;


    public override void Execute()
    {
        base.Execute();
        enemyFormation = FindObjectOfType<EnemyFormationView>();
        // запускаем корутину
        StartCoroutine(SetColor());
    }

    IEnumerator SetColor()
    {
        yield return new WaitForEndOfFrame();

        CreateEnemy(new Vector3(-1.2f, 6.9f, 0), EnemyColor.yellow);
        CreateEnemy(new Vector3(1.2f, 6.9f, 0), EnemyColor.yellow);

        yield return new WaitForSeconds(1);

        for (int i = 0; i < enemyFormation.enemies.Count; i++)
        {
            // Integer division: with eight enemies, indices 4 to 7 are set, with six enemies
            // indices 3 to 5.
            if (i >= enemyFormation.enemies.Count / 2)
            {
                enemyFormation.enemies[i].GetComponent<Ships.HealthPoint>().setMaxHP.Invoke(1000);
                enemyFormation.enemies[i].GetComponent<Ships.HealthPoint>().setHP(1000);
            }
        }


        yield return new WaitForSeconds(1);

        EndUseCommandSignal.Dispatch(this);


        Object.Destroy(this);
    }

    /// <summary>
    /// Same helper as in the blue spawn step: plays the SpawnEnemy effect at pos, then requests an
    /// enemy of the given colour from index 17 of Manager.dronesShips.enemies through
    /// Combat.CreateEnemySignal.
    /// </summary>
    private void CreateEnemy(Vector3 pos, EnemyColor color)
    {
        Effect effect =
            new Effect(
                Manager._settings.effectManager.manager.GetEffectByName(
                    "SpawnEnemy",
                    EffectManager.EffectHolder.Enemy));
        effect.StartEffect(pos);

        var settings =
            new PoolEnemyVO(
                Manager.dronesShips.enemies[17],
                pos,
                transform.rotation,
                0,
                color,
                (Enemy enemy) => { });

        Combat.CreateEnemySignal.Dispatch(settings);
    }
}
