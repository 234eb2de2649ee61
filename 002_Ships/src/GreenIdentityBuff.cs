/*
 * Adds an additive speed modifier equal to minus the enemy's speedValue times the green
 * multiplier, and Remove takes that same modifier off.
 */
using UnityEngine;

public class GreenIdentityBuff : IIdentityBuff
{
    private Ships.EnemyMovement.ISpeedModifier changer;
    private Ships.EnemyMovement enemyMovement;

    public EnemyColor color { get { return EnemyColor.green; } }

    public void Apply(Ships.Enemy enemy)
    {
        if (enemy == null) return;
        enemyMovement = enemy.GetComponent<Ships.EnemyMovement>();
        if (enemyMovement == null) return;
        // Example: speedValue 5 and GreenBuffMultiplier 0.3 add -1.5; the amount is fixed at Apply
        // time and does not follow later speed changes.
        changer = new Ships.EnemyMovement.AdditiveSpeedModifier(-(enemyMovement.speedValue * IdentifyBuffsSettings.instance.GreenBuffMultiplier));
        enemyMovement.AddSpeedModifier(changer); ;
    }

    public void Remove(Ships.Enemy enemy)
    {
        if (enemy == null) return;
        // Returns early when Apply exited before creating a modifier.
        if (enemyMovement == null) return;
        if (changer == null) return;
        enemyMovement.RemoveSpeedModifier(changer);
    }
}
