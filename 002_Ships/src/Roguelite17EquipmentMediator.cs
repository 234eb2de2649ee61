/*
 * After activation, every start of the ship's damage immunity launches a coroutine that heals 30
 * per second for the length of that immunity.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Roguelite17EquipmentMediator : Mediator
{
    private Seventeen view;
    private Coroutine regenCoroutine;

    private void Start()
    {
        SetComponent(ref view);
        view.ActivateSignal.AddListener(OnActivate);
        view.isSetUp = true;
    }

    private void OnActivate()
    {
        Combat.ImmuneDamageShipBuff.startImmuneSignal.AddListener(RegenHealth);
    }

    private void RegenHealth(float time)
    {
        // A new immunity restarts the regeneration instead of stacking a second one.
        if (regenCoroutine != null)
            view.StopCoroutine(regenCoroutine);
        // The coroutine runs on the view, so it stops if the view's object is disabled.
        regenCoroutine = view.StartCoroutine(IRegenHealth(time));
    }

    private IEnumerator IRegenHealth(float time)
    {
        var hp = GetComponent<Ships.HealthPoint>();
        // Each heal comes after its one-second wait. With time 2.5 it heals at 1, 2 and 3 seconds,
        // because time goes 1.5, 0.5 and then -0.5.
        while (time > 0)
        {
            yield return new WaitForSeconds(1);
            time--;
            hp.Heal(30);
        }
    }
}
