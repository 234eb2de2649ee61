/*
 * Keeps one persistent manager that owns a static ShipSlot asset, exposes its per-mode data and
 * persists it through generic file routines. Awake sets the save paths and then configures the
 * slot, which loads all data through Load<T>; the other members rely on that having run. The ship
 * and combat accessors pick the skirmish, warp nine, roguelite or tutorial field of the slot,
 * either by a CombatType argument or by the GameManager's current and last types. Save<T> and
 * Load<T> keep every object in one JSON file as a list of entries keyed by sid. Each entry holds
 * the object's JSON encrypted with Crypto.
 */
using UnityEngine;
using System;
using System.IO;

public class SaveManager : MonoBehaviour
{
    //SaveData
    private static ShipSlot slot;

    //Static data
    #region Static
    private static SaveManager instance;

    /// <summary>
    /// Set in Awake and ends with a slash, so file names are appended by plain concatenation.
    /// </summary>
    public static string pathDirectory;
    public static string CloudFileName;
    public static string DontCloudFileName;

    public const string SETTINGS_TAG = "settings";

    public const string CAMPAIGH_PROGRESS_TAG = "campaignCombat";
    public const string SKIRMISH_PROGRESS_TAG = "skirmishCombat";
    public const string WARP_NINE_PROGRESS_TAG = "warpNineCombat";
    public const string TUTORIAL_PROGRESS_TAG = "tutorialProgress";

    public const string TUTORIAL_COMBAT_DATA  = "tutorialCombatData";
    public const string TUTORIAL_SHIP_DATA = "tutorialShipData";

    public const string SKIRMISH_SHIP_TAG = "skirmishShip";
    public const string CAMPAIGN_SHIP_TAG = "campaignShip";
    public const string WARP_NINE_SHIP_TAG = "warpNineShip";

    public const string NOVEL_TAG = "novel";

    public const string GLOBAL_TAG = "global";

    public const string ACHIEVEMENTS_TAG = "achievements";

    public const string ROGUELITE_DATA_TAG = "rogueliteData";

    public const string ROGUELITE_PROGRESS_TAG = "rogueliteCombat";
    public const string ROGUELITE_SHIP_TAG = "rogueliteShip";
    #endregion

    private void Awake()
    {
        // A second copy destroys itself and returns before touching the paths or the slot, so only
        // the first instance configures it.
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
            return;
        }

        DontDestroyOnLoad(gameObject);

        pathDirectory = Application.persistentDataPath + "/save/";
        // Path.Combine receives one already joined string and returns it unchanged, so the file is
        // persistentDataPath/save/PlayerData.svf.
        CloudFileName = Path.Combine(pathDirectory + "PlayerData.svf");
        DontCloudFileName = Path.Combine(pathDirectory + "PlayerData.cfg");

        slot = Resources.Load<ShipSlot>("Save/Slot");
        // Configure reads the save file, so the paths above must be set first.
        slot.Configure(this);
    }

    /// <summary>
    /// Stores the reference for the four handled combat types. Any other type changes nothing, and
    /// the result is true either way.
    /// </summary>
    public bool SaveShipSlot(ShipData data, CombatType combatType)
    {
        if (combatType == CombatType.EternalBattle)
        {
            slot.skirmishShipData = data;
        }
        else if (combatType == CombatType.WarpNine)
        {
            slot.warpNineShipData = data;
        }
        else if (combatType == CombatType.Roguelite)
        {
            slot.rogueliteShipData = data;
        }
        else if (combatType == CombatType.TutorialCombat)
        {
            slot.tutorialShipData = data;
        }

        return true;
    }

    public bool SaveAchievements(System.Collections.Generic.List<Achievements.AchievementSettings> data)
    {
        slot.achievementsData.achievements = data;
        return true;
    }

    /// <summary>
    /// True only when the mode's ship data exists and passes IsFullSlot.
    /// </summary>
    public bool IsShipSlotExist(CombatType combatType)
    {
        ShipData data = null;

        switch (combatType)
        {
            case CombatType.EternalBattle:
                data = slot.skirmishShipData;
                break;

            case CombatType.WarpNine:
                data = slot.warpNineShipData;
                break;

            case CombatType.Roguelite:
                data = slot.rogueliteShipData;
                break;

            case CombatType.TutorialCombat:
                data = slot.tutorialShipData;
                break;
        }

        return data != null && IsFullSlot(data);
    }

    /// <summary>
    /// A type with no matching field, or a null combat entry, counts as needing a new generation.
    /// </summary>
    public bool ShouldGenerateNew(CombatType combatType)
    {
        AdditionalData data = null;

        switch (combatType)
        {
            case CombatType.EternalBattle:
                data = slot.skirmishCombatData;
                break;

            case CombatType.WarpNine:
                data = slot.warpNineCombatData;
                break;

            case CombatType.Roguelite:
                data = slot.rogueliteCombatData;
                break;

            case CombatType.TutorialCombat:
                data = slot.tutorialCombatData;
                break;
        }

        if (data == null) return true;

        return data.shouldGenerateNew;
    }

    /// <summary>
    /// Unmatched types and null entries are ignored without error.
    /// </summary>
    public void SetGenerateNew(CombatType combatType, bool value)
    {
        AdditionalData data = null;

        switch (combatType)
        {
            case CombatType.EternalBattle:
                data = slot.skirmishCombatData;
                break;

            case CombatType.WarpNine:
                data = slot.warpNineCombatData;
                break;

            case CombatType.Roguelite:
                data = slot.rogueliteCombatData;
                break;

            case CombatType.TutorialCombat:
                data = slot.tutorialCombatData;
                break;
        }

        if (data != null) data.shouldGenerateNew = value;
    }

    public ShipSlot LoadCurrentSaveData()
    {
        return slot;
    }

    /// <summary>
    /// Checks the current and last type together in a fixed priority: warp nine, then roguelite,
    /// then tutorial, else skirmish. Example: current Roguelite with last WarpNine returns the warp
    /// nine data.
    /// </summary>
    public AdditionalData LoadCurrentCombatData()
    {
        CombatType curr = GameManager.instance.CurrentType;
        CombatType last = GameManager.instance.LastType;

        if (curr == CombatType.WarpNine || last == CombatType.WarpNine)
        {
            return slot.warpNineCombatData;
        }

        if (curr == CombatType.Roguelite || last == CombatType.Roguelite)
        {
            return slot.rogueliteCombatData;
        }

        if (curr == CombatType.TutorialCombat || last == CombatType.TutorialCombat)
        {
            return slot.tutorialCombatData;
        }

        return slot.skirmishCombatData;
    }

    /// <summary>
    /// Uses the same priority rule as LoadCurrentCombatData, applied to ship data.
    /// </summary>
    public ShipData LoadCurrentShipsData()
    {
        CombatType curr = GameManager.instance.CurrentType;
        CombatType last = GameManager.instance.LastType;

        if(curr == CombatType.WarpNine || last == CombatType.WarpNine)
        {
            return slot.warpNineShipData;
        }

        if (curr == CombatType.Roguelite || last == CombatType.Roguelite)
        {
            return slot.rogueliteShipData;
        }

        if (curr == CombatType.TutorialCombat || last == CombatType.TutorialCombat)
        {
            return slot.tutorialShipData;
        }

        return slot.skirmishShipData;
    }

    public RogueliteData LoadRogueliteData()
    {
        return slot.rogueliteData;
    }

    public void SaveRogueliteData(RogueliteData data)
    {
        slot.rogueliteData = data;
    }

    public AchievementsData LoadAchievementsData()
    {
        return slot.achievementsData;
    }

    public CommonSettings LoadSettings()
    {
        return slot.commonData;
    }

    public void SaveTutorialProgress(TutorialProgress tutorialProgress)
    {
        slot.tutorialProgress = tutorialProgress;
    }

    public TutorialProgress LoadTutorialProgress()
    {
        return slot.tutorialProgress;
    }

    /// <summary>
    /// Reads, changes and rewrites the whole file. Existing entries are kept; only the entry with
    /// this sid is replaced or appended.
    /// </summary>
    public void Save<T>(T data, string filePath, string sid)
    {
        if (!Directory.Exists(pathDirectory))
        {
            Directory.CreateDirectory(pathDirectory);
        }

        SaveClass sClass;

        if (File.Exists(filePath))
        {
            // A null parse result falls back to an empty container so the entry can still be
            // added.
            sClass = JsonUtility.FromJson<SaveClass>(File.ReadAllText(filePath)) ?? new SaveClass();
        }
        else
        {
            sClass = new SaveClass();
        }

        var save = sClass.data.Find(cd => cd.sid == sid);

        if(save == null)
        {
            save = new SaveString { sid = sid };
            sClass.data.Add(save);
        }

        // Only the payload is encrypted; sids stay readable in the outer JSON.
        save.data = Crypto.Encrypt(JsonUtility.ToJson(data), "<save-passphrase>");

        // Only the write is guarded; on failure the error is logged and the in-memory slot is
        // untouched.
        try
        {
            File.WriteAllText(filePath, JsonUtility.ToJson(sClass));
        }
        catch (Exception e)
        {
            Debug.LogError("Cannot save: " + e.Message);
        }
    }

    public void SaveNovelData(ProgressSaveData newData)
    {
        slot.progressData = newData;
    }

    public ProgressSaveData LoadNovelData()
    {
        return slot.progressData;
    }

    /// <summary>
    /// Returns a new T when the file, its container or the sid entry is absent, so a first run gets
    /// default objects instead of null.
    /// </summary>
    public T Load<T>(string fileName, string sid) where T : new()
    {
        T retClass;

        if (File.Exists(fileName))
        {
            SaveClass sClass = JsonUtility.FromJson<SaveClass>(File.ReadAllText(fileName));

            if(sClass != null)
            {
                var save = sClass.data.Find(ss => ss.sid == sid);

                if(save != null)
                {
                    retClass = JsonUtility.FromJson<T>(Crypto.Decrypt(save.data, "<save-passphrase>"));
                    return retClass;
                }
            }
        }

        retClass = new T();
        return retClass;
    }

    /// <summary>
    /// Handles four tags only. Any other tag, including other constants of this class, logs an
    /// error and returns false.
    /// </summary>
    public bool IsSaveExist(string tag)
    {
        switch (tag)
        {
            case SKIRMISH_SHIP_TAG: return slot.skirmishShipData != null;
            case SKIRMISH_PROGRESS_TAG: return slot.skirmishCombatData != null;
            case NOVEL_TAG: return slot.progressData != null;
            case SETTINGS_TAG: return slot.commonData != null;   
            default: Debug.LogError("Unknown tag when try to get IsSaveExist"); return false;
        }
    }

    /// <summary>
    /// Resets one mode's data through ShipSlot.Clear; nothing is written to disk here.
    /// </summary>
    public void CreateSave(GameMode gameMode, CombatType сombatType)
    {
        slot.Clear(gameMode, сombatType);
    }

    /// <summary>
    /// A slot counts as filled when its int value is non-zero. Full means shield, first gun,
    /// fighter, spell and tactic are set, plus at least one of the four second slots. Example: all
    /// five set but every second slot 0 gives false.
    /// </summary>
    private bool IsFullSlot(ShipData data)
    {
        bool check = (int)data.shield != 0 && (int)data.firstGun != 0 && (int)data.fighter != 0
                      && (int)data.spell != 0 && (int)data.tactic != 0
                      && ((int)data.secondGun != 0 || (int)data.secondSpell != 0
                      || (int)data.secondTactic != 0 || (int)data.secondShield != 0);
        return check;
    }

    /// <summary>
    /// Clears the skirmish ship data in place and returns that same object, so every holder of the
    /// reference sees the cleared state.
    /// </summary>
    public ShipData OnGeneratedNewWave(bool isCampaign)
    {
        ShipData data = slot.skirmishShipData;
        data.Clear();

        return data;
    }

    /// <summary>
    /// Replaces the skirmish ship data with a new object; code still holding the old reference
    /// keeps the old data.
    /// </summary>
    public static void DeleteSave(bool isCampaign)
    {
        slot.skirmishShipData = new ShipData();
    }
}
