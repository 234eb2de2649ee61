/*
 * Holds one ship's loadout as nine enum gear slots plus extra role-system stats. Clear resets
 * every slot to its Null value and replaces the stats object, while ClearGear resets only the
 * slots. Equality compares the nine slots and ignores additionalStats.
 */
using System;
using UnityEngine;

[Serializable]
public class ShipData
{
    public FighterNames fighter;

    public GunNames firstGun;

    public GunNames secondGun;

    public SpellNames secondSpell;

    public TacticNames secondTactic;

    public ShieldNames secondShield;

    public ShieldNames shield;

    public SpellNames spell;

    public TacticNames tactic;

    public RoleSystem.RoleSystemSettings additionalStats;

    /// <summary>
    /// The constructor goes through Clear, so a new instance starts with every slot Null and its
    /// own fresh stats object.
    /// </summary>
    public ShipData()
    {
        this.Clear();
    }

    public void Clear()
    {
        this.fighter = FighterNames.Null;
        this.shield = ShieldNames.Null;
        this.firstGun = GunNames.Null;
        this.secondGun = GunNames.Null;
        this.tactic = TacticNames.Null;
        this.secondTactic = TacticNames.Null;
        this.spell = SpellNames.Null;
        this.secondSpell = SpellNames.Null;
        this.secondShield = ShieldNames.Null;
        this.additionalStats = new RoleSystem.RoleSystemSettings();
    }

    /// <summary>
    /// Unlike Clear, this keeps the current additionalStats instance, so stats survive while the
    /// gear is wiped.
    /// </summary>
    public void ClearGear()
    {
        this.fighter = FighterNames.Null;
        this.shield = ShieldNames.Null;
        this.firstGun = GunNames.Null;
        this.secondGun = GunNames.Null;
        this.tactic = TacticNames.Null;
        this.secondTactic = TacticNames.Null;
        this.spell = SpellNames.Null;
        this.secondSpell = SpellNames.Null;
        this.secondShield = ShieldNames.Null;
    }

    public override string ToString()
    {
        // Fields appear in a different order from their declarations, and additionalStats is left
        // out.
        return string.Format("ShipData: tactic: {0}, shield: {1}, firstGun: {2}, secondGun: {3}, spell: {4}, fighter: {5}, secondSpell: {6}, secondTactic: {7}, secondShield: {8}", new object[]
        {
            this.tactic,
            this.shield,
            this.firstGun,
            this.secondGun,
            this.spell,
            this.fighter,
            this.secondSpell,
            this.secondTactic,
            this.secondShield
        });
    }
    /// <summary>
    /// Compares all nine gear slots but not additionalStats, so two ships with the same gear and
    /// different stats count as equal. A null obj or an object of another type fails the is check
    /// and returns false.
    /// </summary>
    public override bool Equals(object obj)
    {
        if (obj is ShipData)
        {
            ShipData shipData = obj as ShipData;
            return this.fighter == shipData.fighter && this.shield == shipData.shield && this.firstGun == shipData.firstGun && this.tactic == shipData.tactic && this.spell == shipData.spell && (this.secondGun == shipData.secondGun && this.secondSpell == shipData.secondSpell && this.secondTactic == shipData.secondTactic && this.secondShield == shipData.secondShield);
        }

        return false;
    }

    public override int GetHashCode()
    {
        return base.GetHashCode();
    }
}
