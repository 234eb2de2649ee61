/*
 * Applies the Logos throne settings. It adds energy, structure and armor changers from the logos
 * block, then starts a coroutine that grants an achievement stack when the ship's Splendor is at
 * least 8. The special moves do nothing.
 */
using Achievements;
using Settings;
using RoleSystem;
using System.Collections;
using Thrones;
using UnityEngine;

public class BaseLogosMediator : BaseThroneMediator
{
    protected Logos view;

    protected virtual void RegisterThrone()
    {
        base.RegisterThrone(view);
    }

    protected override void AdditionalMovingOne()
    {
    }
    protected override void AdditionalMovingTwo()
    {
    }

    protected override void GetAdditionalSettings(ThroneSettings settings)
    {
        view._settings = settings.logos;

        view.roleSystem.ShipStats[RoleSystemInstance.CalculatedStats.Energy.ToString()].
                AddChangerOnTop(new StatChanger(view._settings.energyBonus,
                false, 1));

        view.roleSystem.ShipStats[RoleSystemInstance.CalculatedStats.Structure.ToString()].
                AddChangerOnTop(new StatChanger(view._settings.structureBonus,
                false, 1));

        view.roleSystem.ShipStats[RoleSystemInstance.CalculatedStats.Armor.ToString()].
                AddChangerOnTop(new StatChanger(view._settings.resistanceToDamage,
                false, 1));

        StartCoroutine(CheckForAchievement());
    }

    private IEnumerator CheckForAchievement()
    {
        // Waits one frame, so Splendor is read after the current setup frame rather than during
        // GetAdditionalSettings.
        yield return null;
        // Reads the RoleSystemInstance on the view's object; a Splendor of 8 or more qualifies,
        // and 7.9 does not.
        if (view.GetComponent<RoleSystemInstance>().GetStat(RoleSystemInstance.PrimaryStats.Splendor) >= 8f)
        {
            AchievementManager.Instance.AddStacksToAchievement("DIET_ACH", 1, false);
        }
    }
}
