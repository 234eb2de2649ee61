/*
 * On activation, adds a changer of 10 (5 * 2) on top of Ardor and a changer of -1, with its flag
 * set to true, on top of Armor.
 */
using RoleSystem;
using UnityEngine;

public class Roguelite11EquipmentMediator : Mediator
{
    private Eleven view;

    private void Start()
    {
        SetComponent(ref view);
        view.ActivateSignal.AddListener(OnActivate);
        view.isSetUp = true;
    }

    private void OnActivate()
    {
        var roleSystemInstance = GetComponent<RoleSystemInstance>();
        roleSystemInstance.ShipStats[RoleSystemInstance.PrimaryStats.Ardor.ToString()].AddChangerOnTop(new StatChanger(5 * 2, false));
        roleSystemInstance.ShipStats[RoleSystemInstance.CalculatedStats.Armor.ToString()].AddChangerOnTop(new StatChanger(-1, true));
    }
}
