/*
 * Tutorial step that heals the player ship, unlocks attacking and waits for a shot from the
 * alternate weapon, then locks attacks again and reports completion.
 */
using UnityEngine;
using System.Collections;
using InControl;
using Ships;

// Показать как стрелять
public class Tutorial1ShootAlterWeaponCommand : TutorialCommand
{
    private Ship ship;

    public override void Execute()
    {
        base.Execute();
        ship = FindObjectOfType<Ship>();
        StartCoroutine(ShootSecondWeapon());
    }

    IEnumerator ShootSecondWeapon()
    {
        yield return new WaitForEndOfFrame();
        ship.GetComponent<Ships.HealthPoint>().Heal(100);
        ship.blockAttackController = false;
        // && binds tighter than ||, so the wait holds while IsSwitchPower is true and ends once it
        // is false and rightMainPower or leftPower was released.
        yield return new WaitWhile(() =>
            !Common.manager.controls.controlActions.rightMainPower.WasReleased &&
            !CombatPlayerHotKeyView.IsSwitchPower &&
            !Common.manager.controls.controlActions.leftPower.WasReleased ||
            CombatPlayerHotKeyView.IsSwitchPower);
        ship.blockAttackController = true;

        EndUseCommandSignal.Dispatch(this);

        Object.Destroy(this);
    }
}
