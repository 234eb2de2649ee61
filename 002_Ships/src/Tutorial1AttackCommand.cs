/*
 * Tutorial step that finds the ship, unlocks its attack control and starts energy regeneration. It
 * waits until the player has spent energy down to about 20, then locks attack again, signals
 * completion and removes itself.
 */
using System.Collections;
using static Common;
using InControl;
using UnityEngine;
using Ships;

public class Tutorial1AttackCommand : TutorialCommand
{
    public Ship ship;
    
    public override void Execute()
    {
        base.Execute();

        ship = FindObjectOfType<Ship>();
        StartCoroutine(Attack());
    }

    private IEnumerator Attack()
    {
        yield return new WaitForEndOfFrame();
        ship.blockAttackController = false;
        var energy = ship.GetComponent<Ships.Energy>();
        energy.EnergyRegeneration(500, true);
        // The rounding means 20.4 counts as 20 and ends the wait.
        yield return new WaitWhile(() => Mathf.RoundToInt(energy.energy) > 20);
        ship.blockAttackController = true;
        
        EndUseCommandSignal.Dispatch(this);
        Destroy(this);
    }
    
}
