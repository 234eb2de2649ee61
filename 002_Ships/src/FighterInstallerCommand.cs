/*
 * Loads the current ship data, sets its fighter from the signal, and hands it to UpgradeShip.
 */
using UnityEngine;

public class FighterInstallerCommand
{
    public void Execute(FighterNames throne)
    {
        Debug.Log(GetType() + ": Execute");
        ShipData shipData = Common.manager.SaveManager.LoadCurrentShipsData();
        shipData.fighter = throne;
        Constructor.Manager.UIShipConstructor.UpgradeShip.Invoke(shipData);
    }
}
