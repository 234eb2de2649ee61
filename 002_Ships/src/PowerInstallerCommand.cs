/*
 * Loads the current ship data, writes the chosen gun into the first or second slot, then passes
 * the data to UpgradeShip.
 */
using UnityEngine;

public class PowerInstallerCommand
{
    public void Execute(GunNames power, bool isFirstPower)
    {
        Debug.Log(GetType() + ": Execute");
        ShipData shipData = Common.manager.SaveManager.LoadCurrentShipsData();
        // Setting the second gun resets the second spell, tactic and shield to Null, so only one
        // second-slot item stays set.
        if (isFirstPower)
            shipData.firstGun = power;
        else
        {
            shipData.secondGun = power;
            shipData.secondSpell = SpellNames.Null;
            shipData.secondTactic = TacticNames.Null;
            shipData.secondShield = ShieldNames.Null;
        }
        Constructor.Manager.UIShipConstructor.UpgradeShip.Invoke(shipData);
    }
}
