/*
 * Shows a ship's stat bars and lets the player spend a point to raise one stat. Start caches nine
 * tables of per-part bonus points, draws any saved ship, wires each row's button and subscribes
 * UpdateText to the ship's UpgradeShip delegate. UpdateText finds, by reflection, the bonus record
 * for each equipped part. For every slot whose record changed, it takes the old bonus off each
 * row's currentValue and adds the new one, then redraws the fill images. The current* fields keep
 * the records last applied, so each call adjusts values only by the difference.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StatsInstaller : MonoBehaviour
{
    /// <summary>
    /// Bonus tables filled in Start; the second-slot and alternate-gun fields point at the same
    /// settings tables as their first-slot counterparts.
    /// </summary>
    private RoleSystem.ThronesAdditionalPoints throneAdditionalPointsInfo;
    private RoleSystem.DominionsAdditionalPoints dominionsAdditionalPointsInfo;
    private RoleSystem.PowersAdditionalPoints powersAdditionalPointsInfo;
    private RoleSystem.PowersAdditionalPoints alterPowersAdditionalPointsInfo;
    private RoleSystem.ActsAdditionalPoints actsAdditionalPointsInfo;
    private RoleSystem.SoulsAdditionalPoints soulsAdditionalPointsInfo;
    private RoleSystem.ActsAdditionalPoints secondTacticsAdditionalPointsInfo;
    private RoleSystem.SoulsAdditionalPoints secondSpellsAdditionalPointsInfo;
    private RoleSystem.DominionsAdditionalPoints secondShieldsAdditionalPointsInfo;
    /// <summary>
    /// Record last applied per slot. These start null, so the first UpdateText only adds bonuses,
    /// because ChangeValuesFromShipData skips a null old source.
    /// </summary>
    private RoleSystem.FewAdditionalPointsTo currentThroneAdditionalPointsInfo;
    private RoleSystem.FewAdditionalPointsTo currentDominionsAdditionalPointsInfo;
    private RoleSystem.FewAdditionalPointsTo currentPower1AdditionalPoints;
    private RoleSystem.FewAdditionalPointsTo currentPower2AdditionalPoints;
    private RoleSystem.FewAdditionalPointsTo currentActsAdditionalPoints;
    private RoleSystem.FewAdditionalPointsTo currentSoulsAdditionalPoints;
    private RoleSystem.FewAdditionalPointsTo currentSecondTacticAdditionalPoints;
    private RoleSystem.FewAdditionalPointsTo currentSecondSpellsAdditionalPoints;
    private RoleSystem.FewAdditionalPointsTo currentSecondShieldsAdditionalPoints;

    /// <summary>
    /// Records whether the +2 for SolitudeOfConfinement is already inside every currentValue, so
    /// repeated UpdateText calls neither add it twice nor remove it when it was never added.
    /// </summary>
    private bool increaseBySolitude = false;

    [Space(20)]
    public UIShipConstructor ship;
    public ButtonAndModifiers[] stats;

    /// <summary>
    /// Builds a new queue on every read, in the order of the stats array, so changing the queue
    /// does not touch the rows.
    /// </summary>
    public Queue<int> currentStatsCount
    {
        get
        {
            Queue<int> queue = new Queue<int>();
            foreach (ButtonAndModifiers stat in stats)
            {
                queue.Enqueue(stat.currentValue);
            }

            return queue;
        }
    }

    /// <summary>
    /// One stat row: statName's text is both the key into ShipStats and the suffix of the
    /// "pointsTo" field read for bonuses, while currentValue holds the value drawn on the bar.
    /// </summary>
    [Serializable]
    public class ButtonAndModifiers
    {
        public string textName;
        public int currentValue;
        public RoleSystem.RoleSystemInstance.PrimaryStats statName;
        public Image[] valueImages;
        public GameObject gradient;
        public Button addValueButton;
    }

    protected void Start()
    {
        throneAdditionalPointsInfo = Common.manager.constantSetupScriptable.roleSystemSettings.thronesAdditionalConstants;
        dominionsAdditionalPointsInfo = Common.manager.constantSetupScriptable.roleSystemSettings.dominionsAdditionalConstants;
        powersAdditionalPointsInfo = Common.manager.constantSetupScriptable.roleSystemSettings.powersAdditionalConstants;
        alterPowersAdditionalPointsInfo = Common.manager.constantSetupScriptable.roleSystemSettings.powersAdditionalConstants;
        actsAdditionalPointsInfo = Common.manager.constantSetupScriptable.roleSystemSettings.actsAdditionalConstants;
        soulsAdditionalPointsInfo = Common.manager.constantSetupScriptable.roleSystemSettings.spellsAdditionalConstants;
        secondTacticsAdditionalPointsInfo = Common.manager.constantSetupScriptable.roleSystemSettings.actsAdditionalConstants;
        secondSpellsAdditionalPointsInfo = Common.manager.constantSetupScriptable.roleSystemSettings.spellsAdditionalConstants;
        secondShieldsAdditionalPointsInfo = Common.manager.constantSetupScriptable.roleSystemSettings.dominionsAdditionalConstants;

        // Without a saved slot for the current type, the bars keep their serialized values until
        // the first UpgradeShip call.
        if (Common.manager.SaveManager.IsShipSlotExist(GameManager.instance.CurrentType))
            UpdateText(Common.manager.SaveManager.LoadCurrentShipsData());

        foreach (var stat in stats)
        {
            // The lambda captures the loop variable; C# gives each foreach iteration its own copy,
            // so each button raises its own row.
            stat.addValueButton.onClick.AddListener(() => { AddStat(stat); });
        }

        // Subscribed after the first draw, so later part changes and AddStat calls go through the
        // same difference logic.
        ship.UpgradeShip += UpdateText;
    }

    #region Utilities

    /// <summary>
    /// Spends one saved combat point and adds a changer to the live stat, then recalculates it. It
    /// also records +1 in the saved additional stats. Finally it raises UpgradeShip, which runs
    /// UpdateText.
    /// </summary>
    private void AddStat(ButtonAndModifiers stat)
    {
        Common.manager.SaveManager.LoadCurrentCombatData().points--;

        var changer = new RoleSystem.StatChanger(1f, false, 1);
        ship.roleSystem.ShipStats[stat.statName.ToString()].AddChangerOnTop(changer);
        ship.roleSystem.ShipStats[stat.statName.ToString()].RecalculateStat();
        Common.manager.SaveManager.LoadCurrentShipsData().additionalStats.AddStat(stat.statName.ToString(), 1);

        ship.UpgradeShip(ship.currentData);

        //Play animation
        var rectTransform = stat.gradient.GetComponent<RectTransform>();
        // The position is reset first so that a repeated click restarts the sweep from -100 to 100
        // over one second.
        rectTransform.localPosition = new Vector3(-100f, 0f, 0f);
        rectTransform.DOLocalMove(new Vector3(100f, 0f, 0f), 1f);
    }

    private void UpdateText(ShipData shipDataInfo)
    {
        // Each lookup uses the part's enum name: a value named X reads field "fromX", giving null
        // when the table has no such field.
        var newThroneAdditionalPointsInfo = GetAdditionalPointsInfo<RoleSystem.FewAdditionalPointsTo>(throneAdditionalPointsInfo, shipDataInfo.fighter.ToString());
        var newDominionsAdditionalPointsInfo = GetAdditionalPointsInfo<RoleSystem.FewAdditionalPointsTo>(dominionsAdditionalPointsInfo, shipDataInfo.shield.ToString());
        var newPower1AdditionalPoints = GetAdditionalPointsInfo<RoleSystem.FewAdditionalPointsTo>(powersAdditionalPointsInfo, shipDataInfo.firstGun.ToString());
        var newPower2AdditionalPoints = GetAdditionalPointsInfo<RoleSystem.FewAdditionalPointsTo>(alterPowersAdditionalPointsInfo, shipDataInfo.secondGun.ToString());
        var newActsAdditionalPoints = GetAdditionalPointsInfo<RoleSystem.FewAdditionalPointsTo>(actsAdditionalPointsInfo, shipDataInfo.tactic.ToString());
        var newSoulsAdditionalPoints = GetAdditionalPointsInfo<RoleSystem.FewAdditionalPointsTo>(soulsAdditionalPointsInfo, shipDataInfo.spell.ToString());
        var newSecondTacticsAdditionalPoints = GetAdditionalPointsInfo<RoleSystem.FewAdditionalPointsTo>(secondTacticsAdditionalPointsInfo, shipDataInfo.secondTactic.ToString());
        var newSecondSpellsAdditionalPoints = GetAdditionalPointsInfo<RoleSystem.FewAdditionalPointsTo>(secondSpellsAdditionalPointsInfo, shipDataInfo.secondSpell.ToString());
        var newSecondShieldsAdditionalPoints = GetAdditionalPointsInfo<RoleSystem.FewAdditionalPointsTo>(secondShieldsAdditionalPointsInfo, shipDataInfo.secondShield.ToString());

        // dataChanged runs once per row and dataApplied once after all rows. The closures read the
        // current* fields when invoked, so the fields must be updated only after every row is
        // done. Updating them earlier would make old and new equal, and the old bonus would never
        // be removed.
        Action<ButtonAndModifiers> dataChanged = obj1 => { };
        Action dataApplied = () => { };

        // Either tactic slot holding SolitudeOfConfinement adds 2 to every row once. When neither
        // slot holds it, the 2 comes off again. For example, a value of 3 becomes 5, then returns
        // to 3 when the tactic is removed.
        if (shipDataInfo.tactic == TacticNames.SolitudeOfConfinement || shipDataInfo.secondTactic == TacticNames.SolitudeOfConfinement)
        {
            if (!increaseBySolitude)
            {
                dataChanged += (obj) => { obj.currentValue += 2; };
                increaseBySolitude = true;
            }
        }
        else if (increaseBySolitude)
        {
            dataChanged += (obj) => { obj.currentValue -= 2; };
            increaseBySolitude = false;
        }

        // A slot whose record is unchanged adds nothing, so its bonus is not applied a second
        // time.
        if (newThroneAdditionalPointsInfo != currentThroneAdditionalPointsInfo)
        {
            dataChanged += (obj) => { ChangeValuesFromShipData(currentThroneAdditionalPointsInfo, newThroneAdditionalPointsInfo, obj); };
            dataApplied += () => { currentThroneAdditionalPointsInfo = newThroneAdditionalPointsInfo; };
        }

        if (newDominionsAdditionalPointsInfo != currentDominionsAdditionalPointsInfo)
        {
            dataChanged += (obj) => { ChangeValuesFromShipData(currentDominionsAdditionalPointsInfo, newDominionsAdditionalPointsInfo, obj); };
            dataApplied += () => { currentDominionsAdditionalPointsInfo = newDominionsAdditionalPointsInfo; };
        }

        if (newPower1AdditionalPoints != currentPower1AdditionalPoints)
        {
            dataChanged += (obj) => { ChangeValuesFromShipData(currentPower1AdditionalPoints, newPower1AdditionalPoints, obj); };
            dataApplied += () => { currentPower1AdditionalPoints = newPower1AdditionalPoints; };
        }

        if (newPower2AdditionalPoints != currentPower2AdditionalPoints)
        {
            dataChanged += (obj) => { ChangeValuesFromShipData(currentPower2AdditionalPoints, newPower2AdditionalPoints, obj); };
            dataApplied += () => { currentPower2AdditionalPoints = newPower2AdditionalPoints; };
        }

        if (newActsAdditionalPoints != currentActsAdditionalPoints)
        {
            dataChanged += (obj) => { ChangeValuesFromShipData(currentActsAdditionalPoints, newActsAdditionalPoints, obj); };
            dataApplied += () => { currentActsAdditionalPoints = newActsAdditionalPoints; };
        }

        if (newSoulsAdditionalPoints != currentSoulsAdditionalPoints)
        {
            dataChanged += (obj) => { ChangeValuesFromShipData(currentSoulsAdditionalPoints, newSoulsAdditionalPoints, obj); };
            dataApplied += () => { currentSoulsAdditionalPoints = newSoulsAdditionalPoints; };
        }

        if (newSecondTacticsAdditionalPoints != currentSecondTacticAdditionalPoints)
        {
            dataChanged += (obj) => { ChangeValuesFromShipData(currentSecondTacticAdditionalPoints, newSecondTacticsAdditionalPoints, obj); };
            dataApplied += () => { currentSecondTacticAdditionalPoints = newSecondTacticsAdditionalPoints; };
        }

        if (newSecondSpellsAdditionalPoints != currentSecondSpellsAdditionalPoints)
        {
            dataChanged += (obj) => { ChangeValuesFromShipData(currentSecondSpellsAdditionalPoints, newSecondSpellsAdditionalPoints, obj); };
            dataApplied += () => { currentSecondSpellsAdditionalPoints = newSecondSpellsAdditionalPoints; };
        }

        if (newSecondShieldsAdditionalPoints != currentSecondShieldsAdditionalPoints)
        {
            dataChanged += (obj) => { ChangeValuesFromShipData(currentSecondShieldsAdditionalPoints, newSecondShieldsAdditionalPoints, obj); };
            dataApplied += () => { currentSecondShieldsAdditionalPoints = newSecondShieldsAdditionalPoints; };
        }

        // Appended last so the fill reflects every adjustment above. The value is clamped to 0..9
        // and scaled by 0.1, so 12 fills 0.9 and -1 fills 0; a full bar of 1 is never reached.
        dataChanged += (tag) =>
        {
            for (int i = 0; i < tag.valueImages.Length; i++)
            {
                tag.valueImages[i].fillAmount = Mathf.Clamp(tag.currentValue, 0, 9) * 0.1f;
            }
        };

        // Every row runs the same chain before any current* field moves.
        foreach (var stat in stats)
        {
            dataChanged(stat);
        }
        dataApplied();
    }

    /// <summary>
    /// Swaps one slot's contribution to a row. If the old record gives the stat 2 and the new one
    /// gives 3, the row rises by 1. A null record counts as zero, which covers empty or unlisted
    /// parts.
    /// </summary>
    private void ChangeValuesFromShipData(RoleSystem.FewAdditionalPointsTo oldSource, RoleSystem.FewAdditionalPointsTo newSource, ButtonAndModifiers tag)
    {
        if (oldSource != null)
        {
            tag.currentValue -= GetModifierFromAdditionalPointsInfo(oldSource, tag.statName.ToString());
        }

        if (newSource != null)
        {
            tag.currentValue += GetModifierFromAdditionalPointsInfo(newSource, tag.statName.ToString());
        }
    }

    /// <summary>
    /// Reads a field named "from" plus the part name. A missing field makes GetField return null,
    /// and the resulting exception is caught. That case, and a value of another type, both yield
    /// null.
    /// </summary>
    private TResult GetAdditionalPointsInfo<TResult>(System.Object obj, string shipName) where TResult : class
    {
        try
        {
            return obj.GetType().GetField("from" + shipName).GetValue(obj) as TResult;
        }
        catch
        {
            return null;
        }
    }

    /// <summary>
    /// Reads the int field "pointsTo" plus the stat name. Nothing is caught here, so a stat with no
    /// such field throws out of UpdateText.
    /// </summary>
    private int GetModifierFromAdditionalPointsInfo(RoleSystem.FewAdditionalPointsTo shipSource, string stat)
    {
        return (int)shipSource.GetType().GetField("pointsTo" + stat).GetValue(shipSource);
    }

    #endregion
}
