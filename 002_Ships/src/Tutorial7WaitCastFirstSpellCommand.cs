/*
 * Waits for the player to press the soulFire control, with enough spirit to cast. The ship's
 * spirit is restored by 10000 and its attack and movement controls are unblocked. All four gun
 * slots on the tutorial panel are blocked, so the spell is the input left to use. Once soulFire
 * reads as pressed, the coroutine waits 0.1 seconds, blocks the ship controls again and ends the
 * step.
 */
using strange.extensions.command.impl;
using System.Collections;
using UnityEngine;
using InControl;
using Ships;

public class Tutorial7WaitCastFirstSpellCommand : TutorialCommand
{
    private Ship ship;

    public override void Execute()
    {
        base.Execute();

        ship = GameObject.FindObjectOfType<Ship>();

        StartCoroutine(ShootSecondWeapon());
    }

    private IEnumerator ShootSecondWeapon()
    {
        yield return new WaitForEndOfFrame();

        ship.GetComponent<Spirit>().RestoreSpirit(10000f);

        ship.blockAttackController = false;
        ship.blockMovementController = false;

        Common.TutorialManager.tutorialPanelView.blockMainFirstGun = true;
        Common.TutorialManager.tutorialPanelView.blockAlterFirstGun = true;
        Common.TutorialManager.tutorialPanelView.blockMainSecondGun = true;
        Common.TutorialManager.tutorialPanelView.blockAlterSecondGun = true;

        yield return new WaitWhile(() => Common.manager.controls.controlActions.soulFire.IsPressed == false);

        // The short delay after the press, before attack is blocked again, gives the cast 0.1
        // seconds to go through.
        yield return new WaitForSeconds(0.1f);

        ship.blockAttackController = true;
        ship.blockMovementController = true;

        EndUseCommandSignal.Dispatch(this);
        Destroy(this);
    }
}
