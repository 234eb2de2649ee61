/*
 * Loads the current ship data, writes the chosen spell into the first or second slot, then passes
 * the data to UpgradeShip.
 */
using UnityEngine;

public class SoulsInstallerCommand
{
    public void Execute(SpellNames soul, bool isFirstSpell)
    {
        Debug.Log(GetType() + ": Execute");
        ShipData shipData = Common.manager.SaveManager.LoadCurrentShipsData();
        // Setting the second spell resets the second gun, tactic and shield to Null, so only one
        // second-slot item stays set.
        if (isFirstSpell)
            shipData.spell = soul;
        else
        {
            shipData.secondSpell = soul;
            shipData.secondGun = GunNames.Null;
            shipData.secondTactic = TacticNames.Null;
            shipData.secondShield = ShieldNames.Null;
        }
        Constructor.Manager.UIShipConstructor.UpgradeShip.Invoke(shipData);
    }
}
