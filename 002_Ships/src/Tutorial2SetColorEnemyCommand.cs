/*
 * Recolours the enemy formation one frame after Execute: the first half of the enemies list gets
 * blue crystals, the rest yellow, then completion is reported.
 */
using Ships;
using System.Collections;
using System.Collections.Generic;
using strange.extensions.pool.api;
using UnityEngine;

//установить цвет врагов
public class Tutorial2SetColorEnemyCommand : TutorialCommand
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

        for (int i = 0; i < enemyFormation.enemies.Count; i++)
        {
            // Count / 2 is integer division: with 5 enemies, indices 0 and 1 become blue and 2 to
            // 4 yellow; an empty list changes nothing.
            if (i < enemyFormation.enemies.Count / 2)
            {
                enemyFormation.enemies[i].setNewCrystal(EnemyColor.blue);
            }
            else
            {
                enemyFormation.enemies[i].setNewCrystal(EnemyColor.yellow);
            }
        }

        EndUseCommandSignal.Dispatch(this);

        Object.Destroy(this);
    }
}
