/*
 * On activation, raises Armor with StatChanger(0.1, true) and lowers Damage with
 * StatChanger(-0.25, true), both through AddChangerOnTop.
 */
using RoleSystem;

public class Roguelite7EquipmentMediator : Mediator
{
    private Seven view;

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
        ship.ShipStats[RoleSystem.RoleSystemInstance.CalculatedStats.Armor.ToString()]
            .AddChangerOnTop(new StatChanger(0.1f, true));
        ship.ShipStats[RoleSystem.RoleSystemInstance.CalculatedStats.Damage.ToString()].AddChangerOnTop(new StatChanger(-0.25f, true));
    }
}
