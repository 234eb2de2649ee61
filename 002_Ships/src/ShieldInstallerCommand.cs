/*
 * Loads the current ship data, writes the chosen shield into the first or second slot, then passes
 * the data to UpgradeShip.
 */
using UnityEngine;

public class ShieldInstallerCommand
{
    public void Execute(ShieldNames shield, bool isFirstShield)
    {
        Debug.Log(GetType() + ": Execute");
        ShipData shipData = Common.manager.SaveManager.LoadCurrentShipsData();
        // Setting the second shield resets the second gun, spell and tactic to Null, so only one
        // second-slot item stays set.
        if (isFirstShield)
            shipData.shield = shield;
        else
        {
            shipData.secondShield = shield;
            shipData.secondGun = GunNames.Null;
            shipData.secondSpell = SpellNames.Null;
            shipData.secondTactic = TacticNames.Null;
        }
        Constructor.Manager.UIShipConstructor.UpgradeShip.Invoke(shipData);
    }
}
