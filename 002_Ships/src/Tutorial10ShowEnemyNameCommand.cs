/*
 * Tutorial step that shows the enemy wave part of the demo panel with its highlight for four
 * seconds. It then hides both, reports completion and destroys itself.
 */
using System.Collections;
using TMPro;
using UnityEngine;

public class Tutorial10ShowEnemyNameCommand : TutorialCommand
{
    public override void Execute()
    {
        base.Execute();
        StartCoroutine(IExecute());
    }

    private IEnumerator IExecute()
    {
        yield return new WaitForEndOfFrame();
        Constructor.Manager.constructorTutorialController.demoEnemyWaveRamLight.SetActive(true);
        Constructor.Manager.constructorTutorialController.demoAnimator.SetBool("ShowEnemyWave", true);
        yield return new WaitForSeconds(4f);
        // Bool and highlight are reset in the reverse of the order they were set.
        Constructor.Manager.constructorTutorialController.demoAnimator.SetBool("ShowEnemyWave", false);
        Constructor.Manager.constructorTutorialController.demoEnemyWaveRamLight.SetActive(false);
        EndUseCommandSignal.Dispatch(this);
        Destroy(this);
    }
}
