/*
 * Unlocks the player ship's attacks until the player fires the first weapon's main shot, then
 * locks them again and reports completion.
 */
using System.Collections;
using InControl;
using UnityEngine;
using Ships;

//Основной огонь из первого орудия
public class Tutorial2MainShootFirstWeaponCommand : TutorialCommand
{
    private Ship ship;

    public override void Execute()
    {
        base.Execute();
        ship = FindObjectOfType<Ship>();
        // запускаем корутину
        StartCoroutine(ShootFirstWeapon());
    }

    IEnumerator ShootFirstWeapon()
    {
        yield return new WaitForEndOfFrame();

        // The wait below holds while IsSwitchPower is false, and ends once it is true and
        // leftMainPower or leftPower was released (&& binds tighter than ||).
        ship.blockAttackController = false;
        //стреляем из первого оружия основным огнем
        yield return new WaitWhile(() =>
            !Common.manager.controls.controlActions.leftMainPower.WasReleased &&
            CombatPlayerHotKeyView.IsSwitchPower &&
            !Common.manager.controls.controlActions.leftPower.WasReleased || !CombatPlayerHotKeyView.IsSwitchPower);
        ship.blockAttackController = true;

        EndUseCommandSignal.Dispatch(this);

        Object.Destroy(this);
    }
}
