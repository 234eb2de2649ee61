/*
 * Applies the Inquisitor throne settings: it reads the inquisitor block and adds three stat
 * changers to the ship's role system, for armor, additional damage and debuff time reduction; the
 * special moves do nothing.
 */
using Settings;
using RoleSystem;
using Thrones;
using UnityEngine;

public class BaseInquisitorMediator : BaseThroneMediator
{
    protected Inquisitor view;

    protected virtual void RegisterThrone()
    {
        base.RegisterThrone(view);
    }

    protected override void GetAdditionalSettings(ThroneSettings settings)
    {
        view._settings = settings.inquisitor;

        view.roleSystem.ShipStats[RoleSystemInstance.CalculatedStats.Armor.ToString()].
                AddChangerOnTop(new StatChanger(view._settings.resistanceToDamage,
                false, 1));

        // Unlike the other two changers, this one is added with AddChanger instead of
        // AddChangerOnTop.
        view.roleSystem.ShipStats[RoleSystemInstance.CalculatedStats.AdditionalDamage.ToString()].
                AddChanger(new StatChanger(view._settings.additionalDamage,
                false, 1));

        view.roleSystem.ShipStats[RoleSystemInstance.CalculatedStats.DebuffTimeReduce.ToString()].
                AddChangerOnTop(new StatChanger(view._settings.reduceDebuffTime,
                false, 1));
    }

    protected override void AdditionalMovingOne()
    {
    }
    protected override void AdditionalMovingTwo()
    {
    }
}
