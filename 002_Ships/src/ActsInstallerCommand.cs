/*
 * Loads the current ship data, writes the chosen act into the first or second tactic slot, then
 * hands the data to UpgradeShip.
 */
using UnityEngine;

public class ActsInstallerCommand
{
    public void Execute(TacticNames act, bool isFirstTactic)
    {
        Debug.Log(GetType() + ": Execute");
        ShipData shipData = Common.manager.SaveManager.LoadCurrentShipsData();
        // The second tactic clears every other second slot; for example, Execute(x, false) sets
        // secondTactic to x and secondGun, secondSpell and secondShield to Null.
        if (isFirstTactic)
            shipData.tactic = act;
        else
        {
            shipData.secondTactic = act;
            shipData.secondSpell = SpellNames.Null;
            shipData.secondGun = GunNames.Null;
            shipData.secondShield = ShieldNames.Null;
        }
        Constructor.Manager.UIShipConstructor.UpgradeShip.Invoke(shipData);
    }
}
