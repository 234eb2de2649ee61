/*
 * On activation, reads the current wave's info and, if any of its speed, defence or attack values
 * equals 5, adds StatChanger(2, false) to the ship's Splendor stat.
 */
using Ships;
using UnityEngine;

public class Roguelite26EquipmentMediator : Mediator
{
    private TwentySix view;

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
        var equipmentVO = new WaveInfoVO();
        // Fills the passed WaveInfoVO in place.
        Combat.Manager.enemyFormationView.waves.GetCurrentWaveInfo(equipmentVO);
        // One match is enough: speed 5 with attack 2 and defence 1 qualifies.
        if (equipmentVO.speed == 5 ||
            equipmentVO.defence == 5 ||
            equipmentVO.attack == 5)
        {
            var ship = GetComponent<RoleSystem.RoleSystemInstance>();
            RoleSystem.IStatChanger splendorChanger = new RoleSystem.StatChanger(2f, false);
            ship.ShipStats[RoleSystem.RoleSystemInstance.PrimaryStats.Splendor.ToString()].AddChanger(splendorChanger);
        }
    }
}
