/*
 * On activation, adds StatChanger(1, false) through AddChangerOnTop to each of the six primary
 * stats: Ardor, Poise, Pride, Splendor, Transcendence and Acumen. It then stores fresh Signal
 * objects under "AlterFireLeftPower" and "AlterFireRightPower" in CombatPlayerHotKeyView.Signals.
 */
using UnityEngine;

public class Roguelite36EquipmentMediator : Mediator
{
    private ThirtySix view;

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
            .AddChangerOnTop(new RoleSystem.StatChanger(1f, false));
        ship.ShipStats[RoleSystem.RoleSystemInstance.PrimaryStats.Poise.ToString()]
            .AddChangerOnTop(new RoleSystem.StatChanger(1f, false));
        ship.ShipStats[RoleSystem.RoleSystemInstance.PrimaryStats.Pride.ToString()]
            .AddChangerOnTop(new RoleSystem.StatChanger(1f, false));
        ship.ShipStats[RoleSystem.RoleSystemInstance.PrimaryStats.Splendor.ToString()]
            .AddChangerOnTop(new RoleSystem.StatChanger(1f, false));
        ship.ShipStats[RoleSystem.RoleSystemInstance.PrimaryStats.Transcendence.ToString()]
            .AddChangerOnTop(new RoleSystem.StatChanger(1f, false));
        ship.ShipStats[RoleSystem.RoleSystemInstance.PrimaryStats.Acumen.ToString()]
            .AddChangerOnTop(new RoleSystem.StatChanger(1f, false));
        // Listeners added to the previous Signal objects are not carried over to these new
        // instances.
        CombatPlayerHotKeyView.Signals["AlterFireLeftPower"] = new Signal();
        CombatPlayerHotKeyView.Signals["AlterFireRightPower"] = new Signal();
    }
}
