/*
 * Modifies an enemy's Damage stat with a StatChanger built from the negated yellow multiplier, so
 * 0.2 becomes -0.2; Remove detaches that same changer.
 */
using UnityEngine;

public class YellowIdentityBuff : IIdentityBuff
{
    private RoleSystem.IStatChanger changer;

    private RoleSystem.RoleSystemInstance roleSystem;

    public EnemyColor color { get { return EnemyColor.yellow; } }

    public void Apply(Ships.Enemy enemy)
    {
        roleSystem = enemy.GetComponent<RoleSystem.RoleSystemInstance>();
        // IdentifyBuffsSettings.instance must already be constructed, or this line throws.
        changer = new RoleSystem.StatChanger(-IdentifyBuffsSettings.instance.YellowBuffMultiplier, true);
        roleSystem.ShipStats[RoleSystem.RoleSystemInstance.CalculatedStats.Damage.ToString()].AddChanger(changer);
    }

    public void Remove(Ships.Enemy enemy)
    {
        // Works on the role system and changer cached by Apply, so Apply must run first on this
        // instance.
        roleSystem.ShipStats[RoleSystem.RoleSystemInstance.CalculatedStats.Damage.ToString()].RemoveChanger(changer);
    }
}
