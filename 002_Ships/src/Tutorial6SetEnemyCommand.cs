/*
 * Moves the enemies already in the formation into two red and green columns, then gives each one
 * 1000 HP. Execute finds the formation and starts the coroutine, which waits for the end of the
 * frame, places and colours the enemies, waits one second, sets their health, signals the end of
 * the step and removes this component.
 */
using strange.extensions.command.impl;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Tutorial6SetEnemyCommand : TutorialCommand 
{
    private EnemyFormationView enemyFormation;

    public override void Execute()
    {
        base.Execute();

        enemyFormation = GameObject.FindObjectOfType<EnemyFormationView>();

        StartCoroutine(SetColor());
    }

    private IEnumerator SetColor()
    {
        yield return new WaitForEndOfFrame();

        for (int i = 0; i < enemyFormation.enemies.Count; i++)
        {
            // Integer halving splits the list. With 4 enemies, Count / 2 is 2, so indices 0 and 1
            // go red on the left at y 0.9 and 2.9, and indices 2 and 3 go green on the right at
            // the same two heights.
            if (i < enemyFormation.enemies.Count / 2)
            {
                enemyFormation.enemies[i].transform.localPosition = new Vector3(-1.2f, 0.9f + 2 * i, 0);
                enemyFormation.enemies[i].setNewCrystal(EnemyColor.red);
            }
            else
            {
                enemyFormation.enemies[i].transform.localPosition = new Vector3(1.2f, 0.9f + 2 * (i - 2), 0);
                enemyFormation.enemies[i].setNewCrystal(EnemyColor.green);
            }
        }

        yield return new WaitForSeconds(1f);

        // Max HP is set before current HP, and both use the same value, so each enemy starts this
        // step at full health.
        for (int i = 0; i < enemyFormation.enemies.Count; i++)
        {
            enemyFormation.enemies[i].GetComponent<Ships.HealthPoint>().setMaxHP(1000f);
            enemyFormation.enemies[i].GetComponent<Ships.HealthPoint>().setHP(1000f);
        }

        EndUseCommandSignal.Dispatch(this);
        Destroy(this);
    }
}
