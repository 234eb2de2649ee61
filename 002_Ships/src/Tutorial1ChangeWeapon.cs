/*
 * Tutorial step that waits one frame end, then waits until the player releases either the
 * switch-to-main or the switch-to-alter control, then signals completion and removes itself.
 */
using System.Collections;
using static Common;
using Ships;
using UnityEngine;

public class Tutorial1ChangeWeapon : TutorialCommand
{
    public override void Execute()
    {
        base.Execute();
        StartCoroutine(WaitChangeWeapon());
    }

    private IEnumerator WaitChangeWeapon()
    {
        yield return new WaitForEndOfFrame();
        yield return new WaitWhile(() =>
            !Common.manager.controls.controlActions.switchPowerToMain.WasReleased && 
            !Common.manager.controls.controlActions.
                switchPowerToAlter.WasReleased);

        EndUseCommandSignal.Dispatch(this);
        Destroy(this);
    }
}
