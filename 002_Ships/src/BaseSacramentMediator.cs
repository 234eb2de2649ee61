/*
 * Applies the Sacrament dominion's armor bonuses to the ship's stats. RegisterDominion stores the
 * component and registers it as a shield; StartRegister then defers the stat changes to the end of
 * the frame, adding resistance on top of Armor and a scaled flat bonus to AdditionalArmor.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Ships;
using UnityEngine;
using Dominions;

public class BaseSacramentMediator : BaseDominionMediator
{
    protected Sacrament sacrament;

    protected virtual void RegisterDominion(Sacrament view)
    {
        sacrament = view;
        base.RegisterShield(view);
    }

    protected override void StartRegister()
    {
        base.StartRegister();

        StartCoroutine(SetShipStats());
    }

    IEnumerator SetShipStats()
    {
        yield return new WaitForEndOfFrame();

        sacrament.roleSystem.ShipStats[RoleSystem.RoleSystemInstance.CalculatedStats.Armor.ToString()]
        .AddChangerOnTop(new RoleSystem.StatChanger((float)(sacrament.settings.sacrament.resistanceToDamage), false));
        // Additional armor is base plus base times percent times the chosen stat; base 10, percent
        // 0.1 and stat 5 give 10 + 5 = 15.
        sacrament.roleSystem.ShipStats[RoleSystem.RoleSystemInstance.CalculatedStats.AdditionalArmor.ToString()]
            .AddChanger(new RoleSystem.StatChanger((sacrament.settings.sacrament.additionalArmor + sacrament.settings.sacrament.additionalArmor * sacrament.settings.sacrament.additionalArmorPercent * sacrament.roleSystem.GetStat(sacrament.settings.sacrament.additionalArmorStat)), false));
    }
}
