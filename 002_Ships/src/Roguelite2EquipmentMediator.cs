/*
 * On activation, lowers Transcendence and Splendor with StatChanger(-1, false) each and adds
 * StatChanger(100, false) to the calculated DebuffTimeReduce stat, all through AddChangerOnTop.
 */
using RoleSystem;

public class Roguelite2EquipmentMediator : Mediator
{
    private Two view;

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
        ship.ShipStats[RoleSystem.RoleSystemInstance.PrimaryStats.Transcendence.ToString()]
            .AddChangerOnTop(new StatChanger(-1f, false));
        ship.ShipStats[RoleSystem.RoleSystemInstance.PrimaryStats.Splendor.ToString()]
            .AddChangerOnTop(new StatChanger(-1f, false));
        ship.ShipStats[RoleSystem.RoleSystemInstance.CalculatedStats.DebuffTimeReduce.ToString()]
            .AddChangerOnTop(new StatChanger(100f, false));
    }
}
