/*
 * Tutorial step that raises the player ship's energy regeneration until energy is full, then
 * clears the stat highlight and arrow and reports completion. Execute finds the Ship, and the
 * coroutine does the rest one frame later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using strange.extensions.pool.api;
using Ships;

// Восстановить энергию
public class Tutorial1RegenEnergyCommand : TutorialCommand
{
    public Ship ship;

    public override void Execute()
    {
        base.Execute();
        ship = FindObjectOfType<Ship>();
        StartCoroutine(RegenerationEnergy());
    }

    IEnumerator RegenerationEnergy()
    {
        yield return new WaitForEndOfFrame();

        var energy = ship.GetComponent<Ships.Energy>();

        // Extra regeneration changer with value 30; this same instance must be passed to
        // RemoveChanger below to undo it.
        var regen =new RoleSystem.StatChanger(30, false);

        var rollStat = ship.GetComponent<RoleSystem.RoleSystemInstance>().ShipStats[RoleSystem.RoleSystemInstance.CalculatedStats.Regen.ToString()];
        rollStat.AddChangerOnTop(regen);

        // Checked each frame; the wait ends only when energy equals maxEnergy exactly.
        yield return new WaitWhile(() => energy.energy != energy.maxEnergy);

        rollStat.RemoveChanger(regen);

       

        Combat.Manager._settings.hudManager.backlightStat.SetActive(false);

        Combat.Manager._settings.hudManager.arrow.SetActive(false);

        EndUseCommandSignal.Dispatch(this);

        Object.Destroy(this);
    }
 
}
