/*
 * On activation, adds StatChanger(1, false) through AddChangerOnTop to each of the six primary
 * stats. It then lowers by one the tickCount of the saved temporary effect for equipment Six.
 */
using RoleSystem;

public class Roguelite8EquipmentMediator : Mediator
{
    private Eight view;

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
        var ship = GetComponent<RoleSystem.RoleSystemInstance>();
        ship.ShipStats[RoleSystem.RoleSystemInstance.PrimaryStats.Ardor.ToString()]
            .AddChangerOnTop(new StatChanger(1f, false));
        ship.ShipStats[RoleSystem.RoleSystemInstance.PrimaryStats.Poise.ToString()]
            .AddChangerOnTop(new StatChanger(1f, false));
        ship.ShipStats[RoleSystem.RoleSystemInstance.PrimaryStats.Pride.ToString()]
            .AddChangerOnTop(new StatChanger(1f, false));
        ship.ShipStats[RoleSystem.RoleSystemInstance.PrimaryStats.Splendor.ToString()]
            .AddChangerOnTop(new StatChanger(1f, false));
        ship.ShipStats[RoleSystem.RoleSystemInstance.PrimaryStats.Transcendence.ToString()]
            .AddChangerOnTop(new StatChanger(1f, false));
        ship.ShipStats[RoleSystem.RoleSystemInstance.PrimaryStats.Acumen.ToString()]
            .AddChangerOnTop(new StatChanger(1f, false));
        // The data is loaded afresh and the decrement is made on what GetTempEffect returns.
        Common.manager.SaveManager.LoadRogueliteData().GetTempEffect(RogueliteEquipmentName.Six).tickCount -= 1;
    }
}
