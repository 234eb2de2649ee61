/*
 * Applies the Pontiff throne settings: it enlarges the scene formation's blast radius by a
 * fraction of itself and adds armor and structure changers.
 */
using Settings;
using RoleSystem;
using Thrones;
using UnityEngine;

public class BasePontiffMediator : BaseThroneMediator
{
    protected Pontiff view;

    protected virtual void RegisterThrone()
    {
        base.RegisterThrone(view);
    }

    protected override void GetAdditionalSettings(ThroneSettings settings)
    {
        view._settings = settings.pontiff;

        view.formation = FindObjectOfType<EnemyFormationView>();
        // For example, radius 2 and additionalBlastRadius 0.25 add 0.5, giving 2.5; the change is
        // made to the shared formation, so a second run builds on the first run's result.
        float bonusRadius = view.formation.blastRadius * view._settings.additionalBlastRadius;
        view.formation.blastRadius += bonusRadius;

        view.roleSystem.ShipStats[RoleSystemInstance.CalculatedStats.Armor.ToString()].
                AddChangerOnTop(new StatChanger(view._settings.resistanceToDamage,
                false, 1));

        view.roleSystem.ShipStats[RoleSystemInstance.CalculatedStats.Structure.ToString()].
                AddChangerOnTop(new StatChanger(view._settings.additionalStructure,
                false, 1));
    }

    protected override void AdditionalMovingOne()
    {
    }
    protected override void AdditionalMovingTwo()
    {
    }
}
