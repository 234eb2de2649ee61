/*
 * Makes the devil weapon on the formation's first enemy immune to damage. The coroutine gets
 * DevilWeaponView from enemies[0] at the end of the frame, waits one second, calls
 * ImmuneDamage(true) and ends the step. Tutorial8RemoveImmuneDevilCommand reverses this with the
 * same steps.
 */
using strange.extensions.command.impl;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Tutorial8AddImmuneDevilCommand :TutorialCommand 
{
    private EnemyFormationView enemyFormation;

    public override void Execute()
    {
        base.Execute();

        enemyFormation = GameObject.FindObjectOfType<EnemyFormationView>();

        StartCoroutine(IExecute());
    }

    private IEnumerator IExecute()
    {
        yield return new WaitForEndOfFrame();

        // The component is fetched before the wait. A different enemy at index 0 after the delay
        // would not change which view receives the call.
        DevilWeaponView devil = enemyFormation.enemies[0].GetComponent<DevilWeaponView>();

        yield return new WaitForSeconds(1f);

        devil.ImmuneDamage(true);

        EndUseCommandSignal.Dispatch(this);
        Destroy(this);
    }
}
