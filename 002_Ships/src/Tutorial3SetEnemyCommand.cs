/*
 * Arranges the formation into two rows and recolours it: the first half goes red at y 0.9, the
 * rest green at y 2.9. One second later every enemy gets a max HP and HP of 1000, and completion
 * is reported.
 */
using Ships;
using System.Collections;
using System.Collections.Generic;
using strange.extensions.pool.api;
using UnityEngine;

//Расставить врагов в команду 1
public class Tutorial3SetEnemyCommand : TutorialCommand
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
            if (i < enemyFormation.enemies.Count / 2)
            {
                // x steps by 2 from -1.2: with four enemies, index 0 sits at -1.2 and index 1 at
                // 0.8.
                enemyFormation.enemies[i].transform.localPosition = new Vector3(-1.2f + 2 * i, 0.9f, 0);
                enemyFormation.enemies[i].setNewCrystal(EnemyColor.red);
            }
            else
            {
                // The second row subtracts a fixed 2 from the index, so with four enemies index 2
                // is at -1.2 and index 3 at 0.8, matching the first row.
                enemyFormation.enemies[i].transform.localPosition = new Vector3(-1.2f + 2 * (i - 2), 2.9f, 0);
                enemyFormation.enemies[i].setNewCrystal(EnemyColor.green);
            }
        }

        yield return new WaitForSeconds(1);

        for (int i = 0; i < enemyFormation.enemies.Count; i++)
        {
            // Max HP is set before the current HP for each enemy.
            enemyFormation.enemies[i].GetComponent<Ships.HealthPoint>().setMaxHP.Invoke(1000);
            enemyFormation.enemies[i].GetComponent<Ships.HealthPoint>().setHP(1000);
        }

        EndUseCommandSignal.Dispatch(this);

        Object.Destroy(this);
    }
}
