/*
 * Calls RemoveSpeedModifier on every enemy with a zero-multiplier modifier owned by this command's
 * game object, waits 15 seconds, then adds that modifier to every enemy and ends the step. The
 * enemy list is read again after the wait, so the second loop covers the enemies present at that
 * moment.
 */
using strange.extensions.command.impl;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Tutorial6WaitMovementEnemyCommand : TutorialCommand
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

        // A new modifier is built with a multiplier of 0.0 and this game object as owner. The same
        // instance is then passed to the remove call and to the add call.
        Ships.EnemyMovement.ISpeedModifier changer = new Ships.EnemyMovement.MultiplySpeedModifier(0.0f, this.gameObject);

        foreach (Ships.Enemy enemy in enemyFormation.enemies)
        {
            enemy.GetComponent<Ships.EnemyMovement>().RemoveSpeedModifier(changer);
        }


        yield return new WaitForSeconds(15f);

        foreach (Ships.Enemy enemy in enemyFormation.enemies)
        {
            enemy.GetComponent<Ships.EnemyMovement>().AddSpeedModifier(changer);
        }

        EndUseCommandSignal.Dispatch(this);
        Destroy(this);
    }
}
