/*
 * Drives a ship-building screen: it holds the current ShipData, saves each change, and shows stat
 * values recomputed from a RoleSystemInstance. Start builds the role system and launches
 * PostStart, which wires one adjustable changer per primary stat, applies saved additional stats,
 * hooks locale-change handlers and assembles the UpgradeShip callback chain. FirstUpgrade then
 * loads the saved ship and fires that chain once. Each UpgradeShip call saves the data through the
 * currentData setter, shows or hides the stat add buttons by remaining points, and recomputes the
 * calculated stats. Recalculation feeds the installer's six primary counts into the per-stat
 * changers, rebuilds equipment and roguelite modifiers from scratch, and writes rounded values to
 * the labels.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using RoleSystem;
using UnityEngine.UI;
using System.Reflection;
using Ships;

[RequireComponent(typeof(RoleSystemInstance))]
public class UIShipConstructor : MonoBehaviour, IUIShipConstructor
{
    /// <summary>
    /// Writing saves the whole ship first. On success the value replaces the held data; otherwise
    /// only the first non-Null slot found by GetChangedStat is copied onto the held data by
    /// reflection. For example, if saving fails and value has only spell set, just the spell field
    /// changes and the other slots keep their previous values.
    /// </summary>
    public ShipData currentData
    {
        get => _currentData;
        set
        {
            if (Common.manager.SaveManager.SaveShipSlot(value, combatType))
            {
                _currentData = value;
            }
            else
            {
                // After Clear, or before FirstUpgrade, there is no held data, so an empty ShipData
                // receives the slot value.
                if (_currentData == null)
                    _currentData = new ShipData();

                KeyValuePair<string, object> changedStat = GetChangedStat(value);
                // An all-Null value yields the empty key; the held data is then left untouched and
                // only an error is logged.
                if (changedStat.Key == "")
                {
                    Debug.LogError("Dont found key value");
                    return;
                }

                // The key strings from GetChangedStat are looked up as public field names on
                // ShipData, so they must match those names exactly.
                _currentData.GetType().GetField(changedStat.Key).SetValue(_currentData, changedStat.Value);
            }
        }
    }

    /// <summary>
    /// Multicast callback, subscribed in PostStart and FirstUpgrade in this order: UpdateShip, then
    /// the add-button toggle, then the stat recalculation.
    /// </summary>
    public UnityEngine.Events.UnityAction<ShipData> UpgradeShip { get; set; }

    /// <summary>
    /// Only the emptiness of descriptionAlter and cost is used. A non-empty descriptionAlter shows
    /// the fixed "Alternative" label. An empty cost hides both primary and alter, while a non-empty
    /// cost shows primary and leaves alter as it was.
    /// </summary>
    public void UpdateDescription(string group, string header, string description, string descriptionAlter = "", string cost = "")
    {
        if (alternativeText != null)
        {
            if (descriptionAlter == "")
            {
                alternativeText.text = "";
            }
            else
            {
                alternativeText.text = "Alternative";
            }        
        }

        // Stored so the locale handler can rebuild the header when the language changes.
        _group = group;
        _header = header;

        // Unlike headerUpdate, this writes the formatted header even when _header is null, as long
        // as _group is not empty.
        GetHeader();

        descriptionPrimary.text = description;
        
        if (descriptionAlternative != null)
        {
            descriptionAlternative.text = descriptionAlter;
        }
        

        if (cost == "")
        {
            primary.SetActive(false);
            alter.SetActive(false);
        }
        else
        {
            primary.SetActive(true);
        }
    }

    /// <summary>
    /// Drops the held data without saving; the next failed save in the setter then starts from a
    /// fresh ShipData.
    /// </summary>
    public void Clear()
    {
        _currentData = null;
    }


    protected void Start()
    {
        // Cached once here and passed to every save in the setter, so later changes to the game
        // manager's type do not reach those saves.
        combatType = GameManager.instance.CurrentType;
        // Six slots, indexed by the integer value of each PrimaryStats member and filled in
        // PostStart.
        statChangers = new ReusingStatAdditor[6];
        additionalChangers = new List<AdditionalStatAdditor>();

        roleSystem = gameObject.GetComponent<RoleSystemInstance>();
        roleSystem.CreateRoleSystem(ship.roleSystemSettings, false);

        StartCoroutine(PostStart());
    }

    IEnumerator PostStart()
    {
        // Waiting until the end of the first frame lets every Start in that frame run before the
        // role system's stats are read.
        yield return new WaitForEndOfFrame();

        // Only stats whose keys name a PrimaryStats member get a changer; the others are left
        // alone. Each changer starts at increment 1, and GetCalculatedStats later overwrites that
        // value.
        foreach (KeyValuePair<string, Stat> stat in roleSystem.ShipStats)
        {
            if (Enum.IsDefined(typeof(RoleSystemInstance.PrimaryStats), stat.Key))
            {
                var reusingStatAdditor = new ReusingStatAdditor(1);

                // Enum.Parse turns the key back into its member, and that member's integer value
                // picks the array slot.
                int key = (int)Enum.Parse(typeof(RoleSystemInstance.PrimaryStats), stat.Key);
                statChangers[key] = reusingStatAdditor;
                stat.Value.AddChanger(reusingStatAdditor);
            }         
        }

        // Saved additional stats are attached once to each primary stat. They are not kept in
        // additionalChangers, so AddMoreModifiers never removes them.
        RoleSystemSettings addStats = Common.manager.SaveManager.LoadCurrentShipsData().additionalStats;

        StatChanger addChanger;

        addChanger = new StatChanger(addStats.pride, false, 1);
        roleSystem.ShipStats[RoleSystemInstance.PrimaryStats.Pride.ToString()].AddChanger(addChanger);
        roleSystem.ShipStats[RoleSystemInstance.PrimaryStats.Pride.ToString()].RecalculateStat();

        addChanger = new StatChanger(addStats.ardor, false, 1);
        roleSystem.ShipStats[RoleSystemInstance.PrimaryStats.Ardor.ToString()].AddChanger(addChanger);
        roleSystem.ShipStats[RoleSystemInstance.PrimaryStats.Ardor.ToString()].RecalculateStat();

        addChanger = new StatChanger(addStats.poise, false, 1);
        roleSystem.ShipStats[RoleSystemInstance.PrimaryStats.Poise.ToString()].AddChanger(addChanger);
        roleSystem.ShipStats[RoleSystemInstance.PrimaryStats.Poise.ToString()].RecalculateStat();

        addChanger = new StatChanger(addStats.acumen, false, 1);
        roleSystem.ShipStats[RoleSystemInstance.PrimaryStats.Acumen.ToString()].AddChanger(addChanger);
        roleSystem.ShipStats[RoleSystemInstance.PrimaryStats.Acumen.ToString()].RecalculateStat();

        addChanger = new StatChanger(addStats.splendor, false, 1);
        roleSystem.ShipStats[RoleSystemInstance.PrimaryStats.Splendor.ToString()].AddChanger(addChanger);
        roleSystem.ShipStats[RoleSystemInstance.PrimaryStats.Splendor.ToString()].RecalculateStat();

        addChanger = new StatChanger(addStats.transcendence, false, 1);
        roleSystem.ShipStats[RoleSystemInstance.PrimaryStats.Transcendence.ToString()].AddChanger(addChanger);
        roleSystem.ShipStats[RoleSystemInstance.PrimaryStats.Transcendence.ToString()].RecalculateStat();

        Debug.Log("Wave: " + waves.GetCurrentWaveDescription());

        // Both handlers are kept in fields so OnDestroy can unsubscribe the same delegate
        // instances from the static event.
        waveLocaleUpdate = () =>
        {
            systemsGenerator.GetWaveInfo();
        };

        headerUpdate = () =>
        {
            // An empty group clears the header; a null group or header leaves the current text in
            // place.
            if (_group == "")
            {
                headerPrimary.text = "";
                return;
            }

            if (_group != null && _header != null)
            {
                headerPrimary.text = Mgl.I18n.Instance.__Format("{0} - {1}", new object[] { _group, _header });
            }
        };

        Mgl.I18n.updatedLocale += waveLocaleUpdate;
        Mgl.I18n.updatedLocale += headerUpdate;

        // Invoked once directly so the wave info and header are filled before any locale change
        // happens.
        waveLocaleUpdate.Invoke();
        headerUpdate.Invoke();

        // Subscribed first, so saving happens before the button toggle and recalculation run.
        UpgradeShip += UpdateShip;
        UpgradeShip += (data) => {
            // Reads the saved combat data on each upgrade: any remaining points show every add
            // button, while zero or fewer hide them all.
            if (Common.manager.SaveManager.LoadCurrentCombatData().points > 0)
            {
                foreach (StatsInstaller.ButtonAndModifiers stat in statsInstaller.stats)
                {
                    stat.addValueButton.gameObject.SetActive(true);
                }
            }
            else
            {
                foreach (StatsInstaller.ButtonAndModifiers stat in statsInstaller.stats)
                {
                    stat.addValueButton.gameObject.SetActive(false);
                }
            }
        };

        // The recalculation handler is added one frame later in FirstUpgrade, which makes it the
        // last in the chain.
        StartCoroutine(FirstUpgrade());
    }

    private void OnDestroy()
    {
        // Without these, the static locale event would keep calling into this destroyed component.
        Mgl.I18n.updatedLocale -= waveLocaleUpdate;
        Mgl.I18n.updatedLocale -= headerUpdate;
    }

    IEnumerator FirstUpgrade()
    {
        // Waits one more end of frame, so PostStart has already subscribed its handlers.
        yield return new WaitForEndOfFrame();

        UpgradeShip += (data) => {
            SetNewCalculatedStatsData(GetCalculatedStats(), calculatedStatLables);
        };

        // Set on the field, not the property, so this load skips the save path; the Invoke below
        // passes the data to UpdateShip, which then saves it.
        _currentData = Common.manager.SaveManager.LoadCurrentShipsData();
        UpgradeShip.Invoke(_currentData);
    }

    void GetHeader()
    {
        if (_group == "")
        {
            headerPrimary.text = "";
            return;
        }

        headerPrimary.text = Mgl.I18n.Instance.__Format("{0} - {1}", new object[] { _group, _header });
    }

    void UpdateShip(ShipData data)
    {
        currentData = data;
    }

    /// <summary>
    /// Checks the slots in a fixed order and returns the first one not equal to its Null member, as
    /// a field name with its boxed value; later slots are ignored. For example, data with both
    /// fighter and tactic set returns ("fighter", fighter). If every slot is Null, it returns an
    /// empty key with a null value.
    /// </summary>
    KeyValuePair<string, object> GetChangedStat(ShipData data)
    {
        if (data.shield != ShieldNames.Null)
            return new KeyValuePair<string, object>("shield", data.shield);

        if (data.fighter != FighterNames.Null)
            return new KeyValuePair<string, object>("fighter", data.fighter);

        if (data.firstGun != GunNames.Null)
            return new KeyValuePair<string, object>("firstGun", data.firstGun);

        if (data.secondGun != GunNames.Null)
            return new KeyValuePair<string, object>("secondGun", data.secondGun);

        if (data.tactic != TacticNames.Null)
            return new KeyValuePair<string, object>("tactic", data.tactic);

        if (data.spell != SpellNames.Null)
            return new KeyValuePair<string, object>("spell", data.spell);

        if (data.secondSpell != SpellNames.Null)
            return new KeyValuePair<string, object>("secondSpell", data.secondSpell);

        if (data.secondTactic != TacticNames.Null)
            return new KeyValuePair<string, object>("secondTactic", data.secondTactic);

        if (data.secondShield != ShieldNames.Null)
            return new KeyValuePair<string, object>("secondShield", data.secondShield);

        return new KeyValuePair<string, object>("", null);
    }

    /// <summary>
    /// Order matters here: primary increments are set and recalculated first, then the extra
    /// modifiers are rebuilt, then the calculated stats are recalculated and rounded.
    /// </summary>
    float[] GetCalculatedStats()
    {
        float[] msg = new float[statsMax];

        // The installer's queue must hold at least six values; they are taken in PrimaryStats
        // order, 0 to 5.
        var primaryStats = statsInstaller.currentStatsCount;

        for (int i = 0; i < 6; i++)
        {
            // Replaces the increment of the changer attached in PostStart instead of adding a new
            // changer, so repeated upgrades do not stack. This needs PostStart to have filled all
            // six slots.
            statChangers[i].increment = primaryStats.Dequeue();
            roleSystem.ShipStats[((RoleSystemInstance.PrimaryStats)i).ToString()].RecalculateStat();
        }

        AddMoreModifiers();

        // Casts 0 to statsMax - 1 to CalculatedStats, so the first eight members of that enum must
        // exist as stat keys.
        for (int i = 0; i < statsMax; i++)
        {
            Stat stat = roleSystem.ShipStats[((RoleSystemInstance.CalculatedStats)i).ToString()];
            stat.RecalculateStat();
            // Rounded to three significant digits, e.g. 4.5678 becomes 4.57 and 123.456 becomes
            // 123.
            msg[i] = GetSignificationDigit(3, stat._value);
        }

        return msg;
    }

    /// <summary>
    /// Modifiers are rebuilt on every call. The previous ones are first detached from their stats.
    /// Then the fighter, both shield slots, both spell slots and both tactic slots add their own,
    /// and in roguelite mode so do temporary effects and equipment.
    /// </summary>
    void AddMoreModifiers()
    {
        string fighterName = _currentData.fighter.ToString();

        // Removing before adding keeps the bonuses from piling up across repeated upgrades.
        if (additionalChangers.Count > 0)
        {
            foreach (AdditionalStatAdditor changer in additionalChangers)
            {
                roleSystem.ShipStats[changer.sysIndex].RemoveChanger(changer);
            }

            additionalChangers.Clear();
        }

        // Fighter bonuses come from the throne settings; fighters not listed add nothing.
        switch (_currentData.fighter)
        {
            case FighterNames.Logos:

                AddStat(fighterName, RoleSystemInstance.CalculatedStats.Armor.ToString(), Common.manager.constantSetupScriptable.throneSettings.logos.resistanceToDamage);
                AddStat(fighterName, RoleSystemInstance.CalculatedStats.Energy.ToString(), Common.manager.constantSetupScriptable.throneSettings.logos.energyBonus);
                AddStat(fighterName, RoleSystemInstance.CalculatedStats.Structure.ToString(), Common.manager.constantSetupScriptable.throneSettings.logos.structureBonus);

                break;
            case FighterNames.Crusader:

                AddStat(fighterName, RoleSystemInstance.CalculatedStats.Armor.ToString(), Common.manager.constantSetupScriptable.throneSettings.crusader.resistanceToDamage);

                break;
            case FighterNames.Messiah:

                AddStat(fighterName, RoleSystemInstance.CalculatedStats.Armor.ToString(), Common.manager.constantSetupScriptable.throneSettings.messiah.resistanceToDamage);

                break;
            case FighterNames.Pontiff:

                AddStat(fighterName, RoleSystemInstance.CalculatedStats.Armor.ToString(), Common.manager.constantSetupScriptable.throneSettings.pontiff.resistanceToDamage);
                AddStat(fighterName, RoleSystemInstance.CalculatedStats.Structure.ToString(), Common.manager.constantSetupScriptable.throneSettings.pontiff.additionalStructure);

                break;
            case FighterNames.Inquisitor:

                AddStat(fighterName, RoleSystemInstance.CalculatedStats.Armor.ToString(), Common.manager.constantSetupScriptable.throneSettings.inquisitor.resistanceToDamage);

                break;
        }

        // Each second slot goes through the same switch as the first, so the same shield in both
        // slots applies its bonus twice.
        AddStatShield(_currentData.shield);
        AddStatShield(_currentData.secondShield);
        AddStatSpell(_currentData.spell);
        AddStatSpell(_currentData.secondSpell);
        AddStatTactic(_currentData.tactic);
        AddStatTactic(_currentData.secondTactic);

        void AddStatShield(ShieldNames name)
        {
            switch (name)
            {
                case ShieldNames.Anathema:

                    AddStat(fighterName, RoleSystemInstance.CalculatedStats.Armor.ToString(), Common.manager.constantSetupScriptable.dominionSettings.anathema.resistanceToDamage);
                    AddStat(fighterName, RoleSystemInstance.CalculatedStats.Structure.ToString(), Common.manager.constantSetupScriptable.dominionSettings.anathema.additionalStructure);

                    break;
                case ShieldNames.Conversion:

                    AddStat(fighterName, RoleSystemInstance.CalculatedStats.Armor.ToString(), Common.manager.constantSetupScriptable.dominionSettings.conversion.resistanceToDamage);

                    break;
                case ShieldNames.Grace:

                    AddStat(fighterName, RoleSystemInstance.CalculatedStats.Armor.ToString(), Common.manager.constantSetupScriptable.dominionSettings.grace.resistanceToDamage);

                    break;
                case ShieldNames.Liturgy:

                    AddStat(fighterName, RoleSystemInstance.CalculatedStats.Armor.ToString(), Common.manager.constantSetupScriptable.dominionSettings.liturgy.resistanceToDamage);

                    break;
                case ShieldNames.Sacrament:

                    AddStat(fighterName, RoleSystemInstance.CalculatedStats.Armor.ToString(), Common.manager.constantSetupScriptable.dominionSettings.sacrament.resistanceToDamage);

                    break;
                case ShieldNames.Rosary:

                    AddStat(fighterName, RoleSystemInstance.CalculatedStats.Armor.ToString(), Common.manager.constantSetupScriptable.dominionSettings.rosary.resistanceToDamage);

                    break;
                case ShieldNames.Indulgence:

                    AddStat(fighterName, RoleSystemInstance.CalculatedStats.Armor.ToString(), Common.manager.constantSetupScriptable.dominionSettings.indulgence.resistanceToDamage);

                    break;
                case ShieldNames.Remorse:

                    AddStat(fighterName, RoleSystemInstance.CalculatedStats.Armor.ToString(), Common.manager.constantSetupScriptable.dominionSettings.remorse.resistanceToDamage);

                    break;
                case ShieldNames.Lent:

                    AddStat(fighterName, RoleSystemInstance.CalculatedStats.Armor.ToString(), Common.manager.constantSetupScriptable.dominionSettings.lent.resistanceToDamage);
                    AddStat(fighterName, RoleSystemInstance.CalculatedStats.Energy.ToString(), Common.manager.constantSetupScriptable.dominionSettings.lent.additionalEnergy);
                    // Lent adds a ×0 Structure changer and then a +1 Structure changer. Both go
                    // through AddChanger rather than on top, unlike its Armor and Energy bonuses.
                    AddStat(fighterName, RoleSystemInstance.CalculatedStats.Structure.ToString(), 0f, true, false);
                    AddStat(fighterName, RoleSystemInstance.CalculatedStats.Structure.ToString(), 1f, false, false);

                    break;
                case ShieldNames.Sermon:

                    AddStat(fighterName, RoleSystemInstance.CalculatedStats.Armor.ToString(), Common.manager.constantSetupScriptable.dominionSettings.sermon.resistanceToDamage);

                    break;
            }
        }

        void AddStatSpell(SpellNames name)
        {
            switch (name)
            {
                case SpellNames.Iconoclast:

                    AddStat(fighterName, RoleSystemInstance.CalculatedStats.Structure.ToString(), Common.manager.constantSetupScriptable.soulSettings.iconoclast.additionalStructure);

                    break;
            }
        }

        void AddStatTactic(TacticNames name)
        {
            switch (name)
            {
                case TacticNames.EnemyNumberOne:

                    AddStat(fighterName, RoleSystemInstance.CalculatedStats.Armor.ToString(), Common.manager.constantSetupScriptable.actsSettings.enemyNumberOneSettings.additionalArmor);
                    AddStat(fighterName, RoleSystemInstance.CalculatedStats.Spirit.ToString(), Common.manager.constantSetupScriptable.actsSettings.enemyNumberOneSettings.additionlSpirit);

                    break;
            }
        }

        // The mode is read from the game manager on each call, not from the cached combatType.
        if (Common.manager.gameManager.CurrentType == CombatType.Roguelite)
        {
            RogueliteData rogueliteData = Common.manager.SaveManager.LoadRogueliteData();

            // Each temporary effect is applied count times, each time as a separate changer; e.g.
            // BuffArmor with count 3 adds three +10 Armor changers.
            foreach (var tempEffect in rogueliteData.tempEffects)
            {
                for (int i = 0; i < tempEffect.count; i++)
                {
                    switch (tempEffect.name)
                    {
                        case RogueliteEquipmentName.BuffPride:

                            AddStat(fighterName, RoleSystemInstance.PrimaryStats.Pride.ToString(), 1);

                            break;
                        case RogueliteEquipmentName.BuffArdor:

                            AddStat(fighterName, RoleSystemInstance.PrimaryStats.Ardor.ToString(), 1);

                            break;
                        case RogueliteEquipmentName.BuffPoise:

                            AddStat(fighterName, RoleSystemInstance.PrimaryStats.Poise.ToString(), 1);

                            break;
                        case RogueliteEquipmentName.BuffAcumen:

                            AddStat(fighterName, RoleSystemInstance.PrimaryStats.Acumen.ToString(), 1);

                            break;
                        case RogueliteEquipmentName.BuffSplendor:

                            AddStat(fighterName, RoleSystemInstance.PrimaryStats.Splendor.ToString(), 1);

                            break;
                        case RogueliteEquipmentName.BuffTranscendence:

                            AddStat(fighterName, RoleSystemInstance.PrimaryStats.Transcendence.ToString(), 1);

                            break;
                        // Adds 1 to each of the six primary stats, as six separate changers.
                        case RogueliteEquipmentName.BuffAllStats:

                            AddStat(fighterName, RoleSystemInstance.PrimaryStats.Pride.ToString(), 1);
                            AddStat(fighterName, RoleSystemInstance.PrimaryStats.Ardor.ToString(), 1);
                            AddStat(fighterName, RoleSystemInstance.PrimaryStats.Poise.ToString(), 1);
                            AddStat(fighterName, RoleSystemInstance.PrimaryStats.Acumen.ToString(), 1);
                            AddStat(fighterName, RoleSystemInstance.PrimaryStats.Splendor.ToString(), 1);
                            AddStat(fighterName, RoleSystemInstance.PrimaryStats.Transcendence.ToString(), 1);

                            break;
                        case RogueliteEquipmentName.BuffArmor:

                            AddStat(fighterName, RoleSystemInstance.CalculatedStats.Armor.ToString(), 10);
             
                            break;
                        default:
                            break;
                    }
                }
            }

            // Equipment bonuses are applied once per entry in the equipment list, so a duplicated
            // entry applies twice.
            foreach (RogueliteEquipmentName tempEquipment in rogueliteData.equipment)
            {
                switch (tempEquipment)
                {
                    case RogueliteEquipmentName.Two:
                        AddStat(fighterName, RoleSystemInstance.PrimaryStats.Transcendence.ToString(), -1);
                        AddStat(fighterName, RoleSystemInstance.PrimaryStats.Splendor.ToString(), -1);
                        break;
                    case RogueliteEquipmentName.Six:
                        // Six and Eight give +1 to every primary stat only while a matching
                        // temporary effect exists with a tick count above zero.
                        if (rogueliteData.ContainsTempEffect(RogueliteEquipmentName.Six) &&
                            Common.manager.SaveManager.LoadRogueliteData().GetTempEffect(RogueliteEquipmentName.Six).tickCount > 0)
                        {
                            AddStat(fighterName, RoleSystemInstance.PrimaryStats.Pride.ToString(), 1);
                            AddStat(fighterName, RoleSystemInstance.PrimaryStats.Ardor.ToString(), 1);
                            AddStat(fighterName, RoleSystemInstance.PrimaryStats.Poise.ToString(), 1);
                            AddStat(fighterName, RoleSystemInstance.PrimaryStats.Acumen.ToString(), 1);
                            AddStat(fighterName, RoleSystemInstance.PrimaryStats.Splendor.ToString(), 1);
                            AddStat(fighterName, RoleSystemInstance.PrimaryStats.Transcendence.ToString(), 1);
                        }
                        break;
                    case RogueliteEquipmentName.Seven:
                        // Multiplying changers: Armor ×1.1 goes through AddChanger, while Damage
                        // ×0.75 is placed on top.
                        AddStat(fighterName, RoleSystemInstance.CalculatedStats.Armor.ToString(), 1.1f, true, false);
                        AddStat(fighterName, RoleSystemInstance.CalculatedStats.Damage.ToString(), 0.75f, true);
                        break;
                    case RogueliteEquipmentName.Eight:
                        if (Common.manager.SaveManager.LoadRogueliteData().ContainsTempEffect(RogueliteEquipmentName.Eight) &&
                            Common.manager.SaveManager.LoadRogueliteData().GetTempEffect(RogueliteEquipmentName.Eight).tickCount > 0)
                        {
                            AddStat(fighterName, RoleSystemInstance.PrimaryStats.Pride.ToString(), 1);
                            AddStat(fighterName, RoleSystemInstance.PrimaryStats.Ardor.ToString(), 1);
                            AddStat(fighterName, RoleSystemInstance.PrimaryStats.Poise.ToString(), 1);
                            AddStat(fighterName, RoleSystemInstance.PrimaryStats.Acumen.ToString(), 1);
                            AddStat(fighterName, RoleSystemInstance.PrimaryStats.Splendor.ToString(), 1);
                            AddStat(fighterName, RoleSystemInstance.PrimaryStats.Transcendence.ToString(), 1);
                        }
                        break;
                    case RogueliteEquipmentName.Ten:
                        AddStat(fighterName, RoleSystemInstance.PrimaryStats.Acumen.ToString(), 4);
                        break;
                    case RogueliteEquipmentName.Eleven:
                        AddStat(fighterName, RoleSystemInstance.PrimaryStats.Ardor.ToString(), 10);
                        // An Armor ×0 changer through AddChanger comes alongside the +10 Ardor.
                        AddStat(fighterName, RoleSystemInstance.CalculatedStats.Armor.ToString(), 0f, true, false);
                        break;
                    case RogueliteEquipmentName.Thirteen:
                        AddStat(fighterName, RoleSystemInstance.PrimaryStats.Pride.ToString(), 1);
                        AddStat(fighterName, RoleSystemInstance.PrimaryStats.Ardor.ToString(), 1);
                        AddStat(fighterName, RoleSystemInstance.PrimaryStats.Poise.ToString(), 1);
                        AddStat(fighterName, RoleSystemInstance.PrimaryStats.Acumen.ToString(), 1);
                        AddStat(fighterName, RoleSystemInstance.PrimaryStats.Splendor.ToString(), 1);
                        AddStat(fighterName, RoleSystemInstance.PrimaryStats.Transcendence.ToString(), 1);
                        break;
                    case RogueliteEquipmentName.Twenty:
                        AddStat(fighterName, RoleSystemInstance.CalculatedStats.Spirit.ToString(), 30);
                        AddStat(fighterName, RoleSystemInstance.CalculatedStats.Energy.ToString(), -30);
                        break;
                    case RogueliteEquipmentName.TwentyFour:
                        // Gives +4 Poise only when fuel is zero or below.
                        if (rogueliteData.fuel <= 0)
                        {
                            AddStat(fighterName, RoleSystemInstance.PrimaryStats.Poise.ToString(), 4);
                        }
                        break;
                    case RogueliteEquipmentName.TwentyFive:
                        AddStat(fighterName, RoleSystemInstance.PrimaryStats.Transcendence.ToString(), 2);
                        break;
                    case RogueliteEquipmentName.TwentySix:
                        // Looks at the wave at currentGeneredIndex and gives +2 Splendor if its
                        // speed, defence or attack equals 5.
                        if (Common.manager.waveSettings.waves[Common.manager.waveSettings.currentGeneredIndex].speed  == 5 ||
                            Common.manager.waveSettings.waves[Common.manager.waveSettings.currentGeneredIndex].defence == 5 ||
                            Common.manager.waveSettings.waves[Common.manager.waveSettings.currentGeneredIndex].attack == 5)
                        {
                            AddStat(fighterName, RoleSystemInstance.PrimaryStats.Splendor.ToString(), 2);
                        }
                        break;
                    case RogueliteEquipmentName.TwentySeven:
                        // Checks the saved ship data, not _currentData, for a second gun.
                        if (Common.manager.SaveManager.LoadCurrentShipsData().secondGun != GunNames.Null)
                        {
                            AddStat(fighterName, RoleSystemInstance.PrimaryStats.Pride.ToString(), 2);
                        }
                        break;
                    case RogueliteEquipmentName.ThirtyFour:
                        // Damage ×1.33 is added on top.
                        AddStat(fighterName, RoleSystemInstance.CalculatedStats.Damage.ToString(), 1.33f, true);
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Each modifier is recorded in additionalChangers before it is attached, so the next
    /// AddMoreModifiers can detach it. statName also serves as the ShipStats key. isAddTop chooses
    /// AddChangerOnTop over AddChanger, and isMultiply makes the changer scale the stat instead of
    /// adding to it.
    /// </summary>
    void AddStat(string fighterName, string statName, float count, bool isMultiply = false, bool isAddTop = true)
    {
        AdditionalStatAdditor additor = new AdditionalStatAdditor(fighterName, statName, count, isMultiply);
        additionalChangers.Add(additor);
        if (isAddTop)
        {
            roleSystem.ShipStats[additor.sysIndex].AddChangerOnTop(additor);
        }
        else
        {
            roleSystem.ShipStats[additor.sysIndex].AddChanger(additor);
        }
    }

    /// <summary>
    /// Counts how many times d divides by 10 before reaching 1 or less, then keeps digs - c
    /// decimals. For d = 4.5678, c = 1, so it rounds to 2 decimals: 4.57. For d = 0.5, c = 0, so it
    /// rounds to 3 decimals. When c reaches digs, as for 123.456 with c = 3, the int cast drops the
    /// fraction, giving 123.
    /// </summary>
    float GetSignificationDigit(int digs, float d)
    {
        float n = d;
        int c = 0;
        while (n > 1)
        {
            n /= 10;
            c++;
        }

        if (c >= digs)
        {
            return (int)d;
        }

        int rounder = digs - c;

        return (float)System.Math.Round(d, rounder);
    }

    /// <summary>
    /// lables must have at least as many entries as data, which is statsMax here.
    /// </summary>
    void SetNewCalculatedStatsData(float[] data, Text[] lables)
    {
        for (int i = 0; i < data.Length; i++)
        {
            lables[i].text = data[i].ToString();
        }
    }

    public GameObject primary;
    public GameObject alter;
    public RoleSystemInstance roleSystem;

    public Text headerPrimary;
    public Text descriptionPrimary;
    public Text descriptionAlternative;

    public Ship ship;

    [Space]
    public Ships.WaveSettings waves;

    /// <summary>
    /// The held ship loadout; the property setter saves through it, while Clear and FirstUpgrade
    /// set it directly.
    /// </summary>
    ShipData _currentData;

    public Text[] calculatedStatLables;
    /// <summary>
    /// Number of CalculatedStats members read and shown, and so the minimum length of
    /// calculatedStatLables.
    /// </summary>
    readonly int statsMax = 8;

    private string _group;
    private string _header;

    /// <summary>
    /// One reusable changer per primary stat.
    /// </summary>
    ReusingStatAdditor[] statChangers;

    /// <summary>
    /// Modifiers from AddMoreModifiers that are still attached to stats, kept so the next rebuild
    /// can detach them.
    /// </summary>
    List<AdditionalStatAdditor> additionalChangers;

    public Text alternativeText;

    /// <summary>
    /// Adds an integer increment that GetCalculatedStats rewrites in place, so the same instance
    /// stays attached to its stat.
    /// </summary>
    class ReusingStatAdditor : IStatChanger
    {
        public int increment;

        public ReusingStatAdditor(int increment)
        {
            this.increment = increment;
        }

        public void Change(ref float statValue)
        {
            statValue += increment;
        }
    }
    /// <summary>
    /// Either adds or multiplies by a fixed increment; sysIndex names the stat it is attached to.
    /// </summary>
    class AdditionalStatAdditor : IStatChanger
    {
        public readonly float increment;
        public readonly string sysIndex;
        public string name;
        public bool isMultiply;

        public AdditionalStatAdditor(string name, string sysIndex, float increment, bool isMultiply = false)
        {
            this.sysIndex = sysIndex;
            this.name = name;
            this.increment = increment;
            this.isMultiply = isMultiply;
        }

        public void Change(ref float statValue)
        {
            if (isMultiply)
            {
                statValue *= increment;
            }
            else
            {
                statValue += increment;
            }
        }
    }

    public StatsInstaller statsInstaller;
    public SystemsGenerator systemsGenerator;

    /// <summary>
    /// Kept so OnDestroy removes exactly the handlers PostStart added.
    /// </summary>
    System.Action waveLocaleUpdate;
    System.Action headerUpdate;

    /// <summary>
    /// Set in Start and passed to every save in the currentData setter.
    /// </summary>
    CombatType combatType;
}
