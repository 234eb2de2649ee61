/*
 * Once a combat starts, boosts six primary stats of the player's ship and keeps the game at triple
 * speed. Activate subscribes to the combat start signal, and the coroutine then waits for the
 * ship's role system, attaches one stat changer and replaces the triple-speed toggle with a pause
 * listener.
 */
using System.Collections;
using System.Runtime.CompilerServices;
using RoleSystem;
using UnityEngine;
using Random = UnityEngine.Random;

public class AcceleratedTimeZone : WeatherCondition
{
    public override void Activate()
    {
        base.Activate();

        Combat.EndCombatStartSignal.AddListener(
            () =>
            {
                StartCoroutine(RestoreHP());
            }
        );
    }

    private IEnumerator RestoreHP()
    {
        var ship = GameObject.FindObjectOfType<Ships.Ship>();
        var role = ship.GetComponent<RoleSystemInstance>();
        // Stats are only touched after the role system reports it has been created.
        yield return new WaitWhile(() => !role.isCreateRoleSystem);

        // This single changer instance is attached to all six stats below.
        IStatChanger changer = new StatChanger(1.0f, false, 1);
        role.ShipStats[RoleSystemInstance.PrimaryStats.Pride.ToString()].AddChanger(changer);
        role.ShipStats[RoleSystemInstance.PrimaryStats.Ardor.ToString()].AddChanger(changer);
        role.ShipStats[RoleSystemInstance.PrimaryStats.Poise.ToString()].AddChanger(changer);
        role.ShipStats[RoleSystemInstance.PrimaryStats.Acumen.ToString()].AddChanger(changer);
        role.ShipStats[RoleSystemInstance.PrimaryStats.Splendor.ToString()].AddChanger(changer);
        role.ShipStats[RoleSystemInstance.PrimaryStats.Transcendence.ToString()].AddChanger(changer);
        
        // Every earlier listener of the triple-speed signal is dropped, so none of them reacts to
        // it any more.
        Combat.TripleSpeed.RemoveAllListeners();
       
        // Each unpause sets the time scale back to 3. Pausing itself is left to other listeners.
        Combat.PauseSignal.AddListener((isPause) =>
        {
            if (!isPause)
                Time.timeScale = 3;
        });
    }
}
