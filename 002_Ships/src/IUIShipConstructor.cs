/*
 * Exposes a settable ship-upgrade callback and a description update whose alternate text and cost
 * default to empty strings.
 */
using Ships;
using UnityEngine.Events;

public interface IUIShipConstructor
{
    UnityAction<ShipData> UpgradeShip { get; set; }
    void UpdateDescription(string group, string header, string description, string descriptionAlter = "", string cost = "");
}
