/*
 * On activation, adds a changer of 1 on top of each of six primary stats: Ardor, Poise, Pride,
 * Splendor, Transcendence and Acumen. It does this only when the saved roguelite data holds at
 * least 25 fuel.
 */
using RoleSystem;
using UnityEngine;

public class Roguelite13EquipmentMediator : Mediator
{
    private Thirteen view;

    private void Start()
    {
        SetComponent(ref view);
        view.ActivateSignal.AddListener(OnActivate);
        view.isSetUp = true;
    }

    private void OnActivate()
    {
        // Fuel is checked once, at activation. With 24 fuel nothing is added and with 25 all six
        // changers are added; later fuel changes neither add nor remove them.
        if (Common.manager.SaveManager.LoadRogueliteData().fuel < 25)
        {
            return;
        }
        var roleSystemInstance = GetComponent<RoleSystemInstance>();
        roleSystemInstance.ShipStats[RoleSystemInstance.PrimaryStats.Ardor.ToString()].AddChangerOnTop(new StatChanger(1, false));
        roleSystemInstance.ShipStats[RoleSystemInstance.PrimaryStats.Poise.ToString()].AddChangerOnTop(new StatChanger(1, false));
        roleSystemInstance.ShipStats[RoleSystemInstance.PrimaryStats.Pride.ToString()].AddChangerOnTop(new StatChanger(1, false));
        roleSystemInstance.ShipStats[RoleSystemInstance.PrimaryStats.Splendor.ToString()].AddChangerOnTop(new StatChanger(1, false));
        roleSystemInstance.ShipStats[RoleSystemInstance.PrimaryStats.Transcendence.ToString()].AddChangerOnTop(new StatChanger(1, false));
        roleSystemInstance.ShipStats[RoleSystemInstance.PrimaryStats.Acumen.ToString()].AddChangerOnTop(new StatChanger(1, false));
    }
}
