/*
 * On activation, adds a +30 changer on top of Spirit and a -30 changer on top of Energy.
 */
using RoleSystem;
using UnityEngine;

public class Roguelite20EquipmentMediator : Mediator
{
    private Twenty view;

    private void Start()
    {
        SetComponent(ref view);
        view.ActivateSignal.AddListener(OnActivate);
        view.isSetUp = true;
    }

    private void OnActivate()
    {
        var rsInstance = view.GetComponent<RoleSystemInstance>();
        // Both changers are locals and are not stored anywhere, so this class cannot remove them
        // later.
        IStatChanger spiritChanger = new StatChanger(30, false);
        IStatChanger energyChanger = new StatChanger(-30, false);
        rsInstance.ShipStats[RoleSystemInstance.CalculatedStats.Spirit.ToString()].AddChangerOnTop(spiritChanger);
        rsInstance.ShipStats[RoleSystemInstance.CalculatedStats.Energy.ToString()].AddChangerOnTop(energyChanger);
    }
}
