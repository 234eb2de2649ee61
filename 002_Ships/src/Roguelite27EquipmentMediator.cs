/*
 * On activation, adds StatChanger(2, false) to the ship's Pride stat only if the Ship's secondGun
 * is set. The check runs once, so a second gun fitted afterwards grants nothing.
 */
using UnityEngine;
using Ships;

public class Roguelite27EquipmentMediator : Mediator
{
    private TwentySeven view;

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
        if (GetComponent<Ship>().secondGun != null)
        {
            var ship = GetComponent<RoleSystem.RoleSystemInstance>();
            RoleSystem.IStatChanger prideChanger = new RoleSystem.StatChanger(2f, false);
            ship.ShipStats[RoleSystem.RoleSystemInstance.PrimaryStats.Pride.ToString()].AddChanger(prideChanger);
        }
    }
}
