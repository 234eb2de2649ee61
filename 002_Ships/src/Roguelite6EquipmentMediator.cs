/*
 * On activation, adds StatChanger(1, false) through AddChangerOnTop to each of the six primary
 * stats: Ardor, Poise, Pride, Splendor, Transcendence and Acumen. Nothing here removes these
 * changers, and each call to OnActivate adds another set of six.
 */
using RoleSystem;

public class Roguelite6EquipmentMediator : Mediator
{
    private Six view;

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
    }
}
