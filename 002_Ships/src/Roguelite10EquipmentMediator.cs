/*
 * On activation, adds a changer of 4 (5 - 1) on top of the ship's Acumen stat, but only when the
 * current combat's weather condition is anything other than Null.
 */
using RoleSystem;
using UnityEngine;

public class Roguelite10EquipmentMediator : Mediator
{
    private Ten view;

    private void Start()
    {
        SetComponent(ref view);
        view.ActivateSignal.AddListener(OnActivate);
        view.isSetUp = true;
    }

    private void OnActivate()
    {
        if (Common.manager.SaveManager.LoadCurrentCombatData().weatherConditions != WeatherConditions.Null)
        {
            GetComponent<RoleSystemInstance>().ShipStats[RoleSystemInstance.PrimaryStats.Acumen.ToString()].AddChangerOnTop(new StatChanger(5 - 1, false));
        }
    }
}
