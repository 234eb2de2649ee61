/*
 * On activation waits one second, then, if RecoverShipCommand allows at least one recovery, starts
 * it for this ship with the player-death, lose and immunity signals and subscribes OnRessurect.
 * When a resurrection reports count 0, health, energy and spirit each drop by 67% of their
 * maximum.
 */
using System.Collections;
using System.Collections.Generic;
using Ships;
using UnityEngine;

public class Roguelite33EquipmentMediator : Mediator
{
    private ThirtyThree view;

    private void Start()
    {
        SetComponent(
            ref view
        );
        view.ActivateSignal.AddListener(OnActivate);
        view.isSetUp = true;
    }

    private void OnActivate()
    {
        // Runs on the view, so the wait stops if the view is destroyed.
        view.StartCoroutine(SetUpRecovery());
    }

    private void OnRessurect(int count)
    {
        // Only count 0 applies the penalty; with max health 300, Decrease(201).
        if (count == 0)
        {
            var hp = view.GetComponent<HealthPoint>();
            var energy = view.GetComponent<Energy>();
            var spirit = view.GetComponent<Spirit>();
            hp.Decrease(hp.maxHeathPoints * 0.67f);
            energy.Decrease(energy.maxEnergy * 0.67f);
            spirit.Decrease(spirit.maxSpirit * 0.67f);
        }
    }

    private IEnumerator SetUpRecovery()
    {
        yield return new WaitForSeconds(1f);
        if (RecoverShipCommand.instance.recoveringMax >= 1)
        {
            // view.ship is only set here, after the delay and the recovery check.
            view.ship = GetComponent<Ship>();
            RecoverShipCommand.instance.Start(
                view.ship,
                1,
                Combat.PlayerDeathSignal,
                Combat.LoseSignal,
                Combat.ImmuneDamageShipBuff
            );
            view.ship.RessurectShipSignal.AddListener(OnRessurect);
        }
    }
}
