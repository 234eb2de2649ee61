/*
 * On activation, reads the saved roguelite inventory and adds a StatChanger(4, false) to the
 * ship's Poise stat.
 */
using UnityEngine;

public class Roguelite24EquipmentMediator : Mediator
{
    private TwentyFour view;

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
        var inventory = Common.manager.SaveManager.LoadRogueliteData();
        // Zero and negative fuel both qualify; the check runs once, per activation.
        if (inventory.fuel <= 0)
        {
            var ship = GetComponent<RoleSystem.RoleSystemInstance>();
            RoleSystem.IStatChanger poiseChanger = new RoleSystem.StatChanger(4f, false);
            ship.ShipStats[RoleSystem.RoleSystemInstance.PrimaryStats.Poise.ToString()].AddChanger(poiseChanger);
        }
    }
}
