/*
 * Spawns two blue enemies at y 4.9, x -1.2 and 1.2, through Combat.CreateEnemySignal, each with a
 * spawn effect. After one second, the upper half of the formation list by index gets a max HP and
 * HP of 1500, and another second later completion is reported.
 */
using static Combat;
using Ships;
using System.Collections;
using System.Collections.Generic;
using strange.extensions.pool.api;
using UnityEngine;

//Появление врага 2 ряда
public class Tutorial3SpawnEnemyBlueCommand : TutorialCommand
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

        CreateEnemy(new Vector3(-1.2f, 4.9f, 0), EnemyColor.blue);
        CreateEnemy(new Vector3(1.2f, 4.9f, 0), EnemyColor.blue);

        yield return new WaitForSeconds(1);

        for (int i = 0; i < enemyFormation.enemies.Count; i++)
        {
            // The index test uses Count / 2: with six enemies, indices 3 to 5 get 1500.
            if (i >= enemyFormation.enemies.Count / 2)
            {
                enemyFormation.enemies[i].GetComponent<Ships.HealthPoint>().setMaxHP.Invoke(1500);
                enemyFormation.enemies[i].GetComponent<Ships.HealthPoint>().setHP(1500);
            }
        }

        yield return new WaitForSeconds(1);

        EndUseCommandSignal.Dispatch(this);


        Object.Destroy(this);
    }

    /// <summary>
    /// Plays the SpawnEnemy effect at pos and dispatches a PoolEnemyVO built from index 17 of
    /// Manager.dronesShips.enemies, this component's rotation and the given colour, with an empty
    /// callback.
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
