/*
 * On activation, adds to AdditionalDamage a changer worth 5% of the ship's max health. For
 * example, 400 max health gives a changer of 20.
 */
using RoleSystem;
using UnityEngine;

public class Roguelite14EquipmentMediator : Mediator
{
    private Fourteen view;

    private void Start()
    {
        SetComponent(ref view);
        view.ActivateSignal.AddListener(OnActivate);
        view.isSetUp = true;
    }

    private void OnActivate()
    {
        GetComponent<RoleSystemInstance>().ShipStats[RoleSystemInstance.CalculatedStats.AdditionalDamage.ToString()].AddChanger(new StatChanger(view.GetComponent<Ships.HealthPoint>().maxHeathPoints * 0.05f, false));
    }
}
