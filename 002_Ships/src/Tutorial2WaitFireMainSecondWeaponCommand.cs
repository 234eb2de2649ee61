/*
 * Unlocks attacking until the player fires the second weapon's main shot, then locks attacks again
 * and reports completion.
 */
using System.Collections;
using InControl;
using UnityEngine;
using Ships;

//Основной огонь из второго орудия
public class Tutorial2WaitFireMainSecondWeaponCommand : TutorialCommand
{
    private Ship ship;

    public override void Execute()
    {
        base.Execute();
        ship = FindObjectOfType<Ship>();
        // запускаем корутину
        StartCoroutine(IExecute());
    }

    IEnumerator IExecute()
    {
        yield return new WaitForEndOfFrame();

        // The wait below ends when rightMainPower was released in either switch state, or when
        // leftPower was released while IsSwitchPower is false.
        ship.blockAttackController = false;
        //стреляем из второго оружия основным огнем
        yield return new WaitWhile(() =>
            !Common.manager.controls.controlActions.rightMainPower.WasReleased &&
            !CombatPlayerHotKeyView.IsSwitchPower &&
            !Common.manager.controls.controlActions.leftPower.WasReleased ||
            CombatPlayerHotKeyView.IsSwitchPower &&
            !Common.manager.controls.controlActions.rightMainPower.WasReleased);
        ship.blockAttackController = true;

        EndUseCommandSignal.Dispatch(this);

        Object.Destroy(this);
    }
}
