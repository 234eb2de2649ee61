/*
 * Half a second after activation, adds StatChanger(0.33, true) to the ship's Damage stat, then
 * decreases spirit, energy and health each by half its maximum.
 */
using System.Collections;
using Ships;
using UnityEngine;

public class Roguelite34EquipmentMediator : Mediator
{
    private ThirtyFour view;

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
        view.StartCoroutine(ApplyDamageTradeOff());
    }

    private IEnumerator ApplyDamageTradeOff()
    {
        yield return new WaitForSeconds(0.5f);
        var ship = GetComponent<RoleSystem.RoleSystemInstance>();
        ship.ShipStats[RoleSystem.RoleSystemInstance.CalculatedStats.Damage.ToString()]
            .AddChanger(new RoleSystem.StatChanger(0.33f, true));
        var spirit = GetComponent<Spirit>();
        var energy = GetComponent<Energy>();
        var healthPoint = GetComponent<HealthPoint>();
        spirit.Decrease(spirit.maxSpirit / 2);
        energy.Decrease(energy.maxEnergy / 2);
        // With max health 200 this calls Decrease(100), whatever the current value.
        healthPoint.Decrease(healthPoint.maxHeathPoints / 2);
    }
}
