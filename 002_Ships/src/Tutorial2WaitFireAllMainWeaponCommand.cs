/*
 * Unlocks attacking and movement and waits until the player has pressed fire for both weapons, in
 * any order, then locks them again, hides the stat highlight and arrow and reports completion.
 * TickUpdate runs on Common.TickFixedUpdateSignal and sets one flag per weapon.
 */
using System.Collections;
using InControl;
using UnityEngine;
using Ships;

//Ждем пока выстрелим из основных орудий с любого оружия
public class Tutorial2WaitFireAllMainWeaponCommand : TutorialCommand
{
    private Ship ship;
    /// <summary>
    /// Both flags are reset in Execute and only ever set to true by TickUpdate.
    /// </summary>
    private bool isFirstWeapFire;
    private bool isSecondWeapFire;


    public override void Execute()
    {
        base.Execute();
        ship = FindObjectOfType<Ship>();
        isFirstWeapFire = false;
        isSecondWeapFire = false;
        // запускаем корутину
        StartCoroutine(WaitFire());
    }

    IEnumerator WaitFire()
    {
        yield return new WaitForEndOfFrame();

        ship.blockAttackController = false;

        ship.blockMovementController = false;

        // Registered here and removed right after the wait, so presses are only counted while the
        // step is active.
        Common.TickFixedUpdateSignal.AddListener(TickUpdate);

        yield return new WaitWhile(() => !isFirstWeapFire || !isSecondWeapFire);

        Common.TickFixedUpdateSignal.RemoveListener(TickUpdate);
        ship.blockAttackController = true;

        ship.blockMovementController = true;

        Combat.Manager._settings.hudManager.backlightStat.SetActive(false);

        Combat.Manager._settings.hudManager.arrow.SetActive(false);

        EndUseCommandSignal.Dispatch(this);

        Object.Destroy(this);
    }

    private void TickUpdate()
    {
        // leftPower counts for the first weapon only while IsSwitchPower is true; the second check
        // counts it for the second weapon when IsSwitchPower is false.
        if (Common.manager.controls.controlActions.leftMainPower.IsPressed ||
            CombatPlayerHotKeyView.IsSwitchPower &&
            Common.manager.controls.controlActions.leftPower.IsPressed)
        {
            isFirstWeapFire = true;
        }

        if (Common.manager.controls.controlActions.rightMainPower.IsPressed ||
            !CombatPlayerHotKeyView.IsSwitchPower &&
            Common.manager.controls.controlActions.leftPower.IsPressed)
        {
            isSecondWeapFire = true;
        }
    }
}
