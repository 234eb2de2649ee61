/*
 * Activate builds the random loadout at once and writes it into the ship slot, so the ship created
 * later uses it, then plays the effect without waiting for any signal. On combat-end start,
 * AddStat and SetOldShipData run on this component, so both stop if its object is disabled.
 * SetOldShipData waits for the built ship to hold a value in every slot the random loadout filled
 * before writing the kept loadout back.
 */
using System.Collections;
using Ships;
using UnityEngine;

/// <summary>
/// Builds the ship from random equipment, puts the saved loadout back once the ship is built, and
/// raises each primary stat by one after combat-end start.
/// </summary>
public class WarpedReality : WeatherCondition
{
    /// <summary>
    /// Filled with fresh random picks on each activation.
    /// </summary>
    private ShipData newShipData = new ShipData();
    /// <summary>
    /// Replaced by the loaded slot data in SetNewShipData.
    /// </summary>
    ShipData oldShipData = new ShipData();

    public override void Activate()
    {
        base.Activate();

        SetNewShipData();
        Effect effect = new Effect(Combat.Manager._settings.effectManager.manager.GetEffectByName("WarpedReality", EffectManager.EffectHolder.Player));
        effect.StartEffect(Vector3.zero, 5, null);
        
        Combat.EndCombatStartSignal.AddListener(() =>
        {
            StartCoroutine(AddStat());
            StartCoroutine(SetOldShipData());
        });
    }
    
    private void SetNewShipData()
    {
        // Draws again until the value is not Null, so Null is never chosen; each of the five picks
        // works the same way.
        GunNames firstGun = EnumFeatures.RandomEnumValue<GunNames>();
        while (firstGun == GunNames.Null)
            firstGun = EnumFeatures.RandomEnumValue<GunNames>();
        
        ShieldNames shield = EnumFeatures.RandomEnumValue<ShieldNames>();
        while (shield == ShieldNames.Null)
            shield = EnumFeatures.RandomEnumValue<ShieldNames>();
        
        TacticNames tactic = EnumFeatures.RandomEnumValue<TacticNames>();
        while (tactic == TacticNames.Null)
            tactic = EnumFeatures.RandomEnumValue<TacticNames>();
        
        SpellNames spell = EnumFeatures.RandomEnumValue<SpellNames>();
        while (spell == SpellNames.Null)
            spell = EnumFeatures.RandomEnumValue<SpellNames>();

        FighterNames fighter = EnumFeatures.RandomEnumValue<FighterNames>();
        while (fighter == FighterNames.Null)
            fighter = EnumFeatures.RandomEnumValue<FighterNames>();
        

        newShipData.firstGun = firstGun;
        newShipData.shield = shield;
        newShipData.tactic = tactic;
        newShipData.spell = spell;
        newShipData.fighter = fighter;

        // Values 0 to 3, each with chance 1/4; exactly one second slot is filled and the others
        // keep their defaults.
        int chance = UnityEngine.Random.Range(0, 4);
        
        if (chance == 0)
        {
            GunNames secondGun = EnumFeatures.RandomEnumValue<GunNames>();
            // Also rejects the first gun, so GunNames needs at least two non-Null values for this
            // to end.
            while (secondGun == GunNames.Null || secondGun == newShipData.firstGun)
                secondGun = EnumFeatures.RandomEnumValue<GunNames>();

            newShipData.secondGun = secondGun;
        }
        else if (chance == 1)
        {
            ShieldNames secondShield = EnumFeatures.RandomEnumValue<ShieldNames>();
            while (secondShield == ShieldNames.Null || secondShield == newShipData.shield)
                secondShield = EnumFeatures.RandomEnumValue<ShieldNames>();
            
            newShipData.secondShield = secondShield;
        }
        else if (chance == 2)
        {
            TacticNames secondTactic = EnumFeatures.RandomEnumValue<TacticNames>();
            while (secondTactic == TacticNames.Null || secondTactic == newShipData.tactic)
                secondTactic = EnumFeatures.RandomEnumValue<TacticNames>();
            
            newShipData.secondTactic = secondTactic;
        }
        else if (chance == 3)
        {
            SpellNames secondSpell = EnumFeatures.RandomEnumValue<SpellNames>();
            while (secondSpell == SpellNames.Null || secondSpell == newShipData.spell)
                secondSpell = EnumFeatures.RandomEnumValue<SpellNames>();
            
            newShipData.secondSpell = secondSpell;
        }
        
        // Overwrites the slot for the current game type; the loadout it held is kept for
        // SetOldShipData to put back once the ship is built.
        oldShipData = Common.manager.SaveManager.LoadCurrentShipsData();
        Common.manager.SaveManager.SaveShipSlot(newShipData, Common.manager.gameManager.CurrentType);
    }

    IEnumerator AddStat()
    {
        // A Ship must exist when combat-end start fires, or this call throws.
        var roleInstance = FindObjectOfType<Ship>().GetComponent<RoleSystem.RoleSystemInstance>();
        
        yield return new WaitWhile(() => !roleInstance.isCreateRoleSystem);
        
        // One +1 changer shared by all six primary stats.
        var changer = new RoleSystem.StatChanger(1);
        roleInstance.ShipStats[RoleSystem.RoleSystemInstance.PrimaryStats.Pride.ToString()].AddChanger(changer);
        roleInstance.ShipStats[RoleSystem.RoleSystemInstance.PrimaryStats.Ardor.ToString()].AddChanger(changer);
        roleInstance.ShipStats[RoleSystem.RoleSystemInstance.PrimaryStats.Poise.ToString()].AddChanger(changer);
        roleInstance.ShipStats[RoleSystem.RoleSystemInstance.PrimaryStats.Acumen.ToString()].AddChanger(changer);
        roleInstance.ShipStats[RoleSystem.RoleSystemInstance.PrimaryStats.Splendor.ToString()].AddChanger(changer);
        roleInstance.ShipStats[RoleSystem.RoleSystemInstance.PrimaryStats.Transcendence.ToString()].AddChanger(changer);
    }

    IEnumerator SetOldShipData()
    {
        Ship ship = FindObjectOfType<Ship>();
        // Waits for the five main parts and at least one second slot, which matches the one second
        // slot SetNewShipData fills.
        yield return new WaitWhile(() => ship.fighter == null 
                                         || ship.firstGun == null
                                         || ship.spell == null 
                                         || ship.tactic == null 
                                         || ship.shield == null 
                                         || (ship.secondGun == null && ship.secondSpell == null && ship.secondShield == null && ship.secondTactic == null));
        
        // Writes to the slot of whatever game type is current at this moment.
        Common.manager.SaveManager.SaveShipSlot(oldShipData, Common.manager.gameManager.CurrentType);
    }
}
