/*
 * Modifies an enemy's SpiritRestore stat with a StatChanger built from the shared blue multiplier;
 * Remove detaches that same changer.
 */
using UnityEngine;

public class BlueIdentityBuff : IIdentityBuff
{
    private RoleSystem.IStatChanger changer;

    private RoleSystem.RoleSystemInstance roleSystem;

    public EnemyColor color { get { return EnemyColor.blue; } }

    public void Apply(Ships.Enemy enemy)
    {
        roleSystem = enemy.GetComponent<RoleSystem.RoleSystemInstance>();

        // IdentifyBuffsSettings.instance must already be constructed, or this line throws.
        changer = new RoleSystem.StatChanger(IdentifyBuffsSettings.instance.BlueBuffMultiplier, true);

        roleSystem.ShipStats[RoleSystem.RoleSystemInstance.CalculatedStats.SpiritRestore.ToString()].AddChanger(changer);
    }

    public void Remove(Ships.Enemy enemy)
    {
        // Works on the role system and changer cached by Apply, so Apply must run first on this
        // instance.
        roleSystem.ShipStats[RoleSystem.RoleSystemInstance.CalculatedStats.SpiritRestore.ToString()].RemoveChanger(changer);
    }
}
