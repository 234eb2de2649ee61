/*
 * A ScriptableObject that holds every persisted piece of game state: per-mode ship and combat
 * data, novel progress, settings, achievements, tutorial and roguelite data. Configure hooks
 * saving to scene unloads and to the global save action, loads all fields through the nested Saver
 * and fills missing ones with new objects. It can also reset the control bindings to a built-in
 * default. The Save handlers filter by scene name or screen and hand the fields to Saver, which
 * writes the current mode's group and the shared entries one per frame. Clear resets one mode
 * before a new run.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using DG.Tweening;

[CreateAssetMenu(fileName = "Slot", menuName = "Save/Create New Slot", order = 52)]
public class ShipSlot : ScriptableObject
{
    public AdditionalData skirmishCombatData;
    public AdditionalData tutorialCombatData;

    public ShipData skirmishShipData;
    public ShipData tutorialShipData;

    public AdditionalData warpNineCombatData;
    public ShipData warpNineShipData;

    public AdditionalData rogueliteCombatData;
    public ShipData rogueliteShipData;

    public CommonSettings commonData;

    /// <summary>
    /// Copied from the settings' needUpdateSettingsv4 flag during loading; when true, Configure
    /// overwrites the control bindings.
    /// </summary>
    public bool needUpdateControlSettings;
    public ProgressSaveData progressData;

    /// <summary>
    /// Created in Configure; both Save handlers use it, so saving needs Configure to have run.
    /// </summary>
    private Saver saver;

    public AchievementsData achievementsData;

    public TutorialProgress tutorialProgress;
    public RogueliteData rogueliteData;

    /// <summary>
    /// Runs in a fixed order: subscriptions, then loading, then null checks. Every field checked
    /// below is therefore non-null before SaveManager hands it out.
    /// </summary>
    public void Configure(SaveManager _saver)
    {
        GlobalSaveAction.save += Save;
        SceneManager.sceneUnloaded += Save;

        // LoadData replaces the fields with what is stored under each sid in the save file.
        saver = new Saver(_saver);
        saver.LoadData(this);

        // Fallbacks for any field that loading left null.
        if (skirmishShipData == null)
        {
            skirmishShipData = new ShipData();
        }

        if (warpNineShipData == null)
        {
            warpNineShipData = new ShipData();
        }

        if(rogueliteShipData == null)
        {
            rogueliteShipData = new ShipData();
        }

        if (skirmishCombatData == null)
        {
            skirmishCombatData = new AdditionalData();
        }
        
        if (warpNineCombatData == null)
        {
            warpNineCombatData = new AdditionalData();
        }

        if (rogueliteCombatData == null)
        {
            rogueliteCombatData = new AdditionalData();
        }

        if (progressData == null)
        {
            progressData = new ProgressSaveData();
        }

        if (commonData == null)
        {
            commonData = new CommonSettings();
        }

        if (achievementsData == null)
        {
            achievementsData = new AchievementsData();
        }

        if(tutorialProgress == null)
        {
            tutorialProgress = new TutorialProgress();
        }

        if(rogueliteData == null)
        {
            rogueliteData = new RogueliteData();
        }

        // Resets the control bindings once. The string below replaces the saved bindings, the flag
        // is cleared and the settings are saved at once, so the next load reads false and skips
        // this block.
        if(needUpdateControlSettings)
        {
            // SaveManager's static slot is this asset, so this returns this asset's own
            // commonData; the local name shadows the field.
            var commonData = _saver.LoadSettings();
            commonData.controlSave = "QklORAIAEAAAAA5yaWdodE1haW5Qb3dlcgIAAAACAAAAAQAAAC8AAAAAAAAAAAAAAAAAAAAAAAAAAQAAABYAAAAPcmlnaHRBbHRlclBvd2VyAgAAAAIAAAABAAAARgAAAAAAAAAAAAAAAAAAAAAAAAABAAAAFAAAAApyaWdodFBvd2VyAQAAAAMAAAACAAAADWxlZnRNYWluUG93ZXICAAAAAgAAAAEAAAAtAAAAAAAAAAAAAAAAAAAAAAAAAAEAAAAVAAAADmxlZnRBbHRlclBvd2VyAgAAAAIAAAABAAAALgAAAAAAAAAAAAAAAAAAAAAAAAABAAAADAAAAAlsZWZ0UG93ZXICAAAAAwAAAAEAAAABAAAACwAAABFzd2l0Y2hQb3dlclRvTWFpbgIAAAADAAAACAAAAAMAAAAJAAAAEnN3aXRjaFBvd2VyVG9BbHRlcgEAAAACAAAAAQAAACkAAAAAAAAAAAAAAAAAAAAAAAAACm1vdmluZ0xlZnQDAAAAAgAAAAEAAAAkAAAAAAAAAAAAAAAAAAAAAAAAAAIAAAABAAAAUwAAAAAAAAAAAAAAAAAAAAAAAAABAAAADQAAAAttb3ZpbmdSaWdodAMAAAACAAAAAQAAACcAAAAAAAAAAAAAAAAAAAAAAAAAAgAAAAEAAABUAAAAAAAAAAAAAAAAAAAAAAAAAAEAAAAOAAAACHNvdWxGaXJlAgAAAAEAAAARAAAAAgAAAAEAAAAoAAAAAAAAAAAAAAAAAAAAAAAAAA9zZWNvbmRTcGVsbEZpcmUCAAAAAQAAABIAAAACAAAAAQAAADQAAAAAAAAAAAAAAAAAAAAAAAAACXN3aXRjaEdVSQIAAAABAAAAEAAAAAIAAAABAAAANQAAAAAAAAAAAAAAAAAAAAAAAAALc3dpdGNoUGF1c2UCAAAAAQAAAGQAAAACAAAAAQAAAEwAAAAAAAAAAAAAAAAAAAAAAAAABnNsb3dNbwIAAAABAAAADwAAAAIAAAABAAAACAAAAAAAAAAAAAAAAAAAAAAAAAAEbWVudQIAAAABAAAAZQAAAAIAAAABAAAADQAAAAAAAAAAAAAAAAAAAAAAAAA=";
            commonData.needUpdateSettingsv4 = false;

            // Written straight away, outside the Saver coroutine, so the cleared flag reaches the
            // file even if no save event follows.
            _saver.Save<CommonSettings>(commonData, SaveManager.CloudFileName, SaveManager.SETTINGS_TAG);

            // Pushes the same bindings into a live Controls object if one exists and has actions;
            // otherwise only the saved settings change.
            var controls = FindObjectOfType<Controls>();
            if (controls != null)
            {
                if (controls.controlActions != null)
                {
                    controls.controlActions.Load("QklORAIAEAAAAA5yaWdodE1haW5Qb3dlcgIAAAACAAAAAQAAAC8AAAAAAAAAAAAAAAAAAAAAAAAAAQAAABYAAAAPcmlnaHRBbHRlclBvd2VyAgAAAAIAAAABAAAARgAAAAAAAAAAAAAAAAAAAAAAAAABAAAAFAAAAApyaWdodFBvd2VyAQAAAAMAAAACAAAADWxlZnRNYWluUG93ZXICAAAAAgAAAAEAAAAtAAAAAAAAAAAAAAAAAAAAAAAAAAEAAAAVAAAADmxlZnRBbHRlclBvd2VyAgAAAAIAAAABAAAALgAAAAAAAAAAAAAAAAAAAAAAAAABAAAADAAAAAlsZWZ0UG93ZXICAAAAAwAAAAEAAAABAAAACwAAABFzd2l0Y2hQb3dlclRvTWFpbgIAAAADAAAACAAAAAMAAAAJAAAAEnN3aXRjaFBvd2VyVG9BbHRlcgEAAAACAAAAAQAAACkAAAAAAAAAAAAAAAAAAAAAAAAACm1vdmluZ0xlZnQDAAAAAgAAAAEAAAAkAAAAAAAAAAAAAAAAAAAAAAAAAAIAAAABAAAAUwAAAAAAAAAAAAAAAAAAAAAAAAABAAAADQAAAAttb3ZpbmdSaWdodAMAAAACAAAAAQAAACcAAAAAAAAAAAAAAAAAAAAAAAAAAgAAAAEAAABUAAAAAAAAAAAAAAAAAAAAAAAAAAEAAAAOAAAACHNvdWxGaXJlAgAAAAEAAAARAAAAAgAAAAEAAAAoAAAAAAAAAAAAAAAAAAAAAAAAAA9zZWNvbmRTcGVsbEZpcmUCAAAAAQAAABIAAAACAAAAAQAAADQAAAAAAAAAAAAAAAAAAAAAAAAACXN3aXRjaEdVSQIAAAABAAAAEAAAAAIAAAABAAAANQAAAAAAAAAAAAAAAAAAAAAAAAALc3dpdGNoUGF1c2UCAAAAAQAAAGQAAAACAAAAAQAAAEwAAAAAAAAAAAAAAAAAAAAAAAAABnNsb3dNbwIAAAABAAAADwAAAAIAAAABAAAACAAAAAAAAAAAAAAAAAAAAAAAAAAEbWVudQIAAAABAAAAZQAAAAIAAAABAAAADQAAAAAAAAAAAAAAAAAAAAAAAAA=");
                }
            }

            Debug.Log("Update control to default");
        }
    }

    /// <summary>
    /// Handler for sceneUnloaded: saves only when one of the listed scenes unloads, and other
    /// scenes trigger nothing.
    /// </summary>
    private void Save(Scene arg0)
    {
        if (arg0.name == "Constructor" || arg0.name == "Combat" || arg0.name == "MainMenu"
            || arg0.name == "MainScene" || arg0.name == "Settings" || arg0.name == "Controls")
        {
            // All thirteen objects are passed; Saver decides from the current combat type which
            // ones get written.
            saver.SaveData(skirmishShipData, warpNineShipData, rogueliteShipData,
                           skirmishCombatData, warpNineCombatData, rogueliteCombatData,
                           progressData, achievementsData, commonData,
                           tutorialCombatData, tutorialProgress, rogueliteData, tutorialShipData);
            Debug.Log("Save");
        }
    }

    /// <summary>
    /// Handler for GlobalSaveAction.save: saves only for the listed screens.
    /// </summary>
    private void Save(Screens screens)
    {
        if (screens == Screens.Combat || screens == Screens.FastTactic ||
            screens == Screens.Constructor || screens == Screens.Novel || screens == Screens.Gallery)
        {
            saver.SaveData(skirmishShipData, warpNineShipData, rogueliteShipData,
                           skirmishCombatData, warpNineCombatData, rogueliteCombatData,
                           progressData, achievementsData, commonData,
                           tutorialCombatData, tutorialProgress, rogueliteData, tutorialShipData);
            Debug.Log("Save");
        }
    }

    private void OnDisable()
    {
        // Removes the scene-unload subscription made in Configure.
        SceneManager.sceneUnloaded -= Save;
    }

    /// <summary>
    /// Mode reset used by SaveManager.CreateSave. Skirmish, roguelite and warp nine clear ship and
    /// combat data, mark the run for regeneration and store the game mode; roguelite also sets
    /// resetCount to 2. Tutorial clears only its combat data. Any type not matched by the first
    /// three branches falls into the warp nine reset.
    /// </summary>
    public void Clear(GameMode gameMode, CombatType combatType)
    {
        if (combatType == CombatType.EternalBattle)
        {
            skirmishShipData.Clear();
            skirmishCombatData.Clear();
            skirmishCombatData.shouldGenerateNew = true;
            skirmishCombatData.gameMode = gameMode;
        }
        else if (combatType == CombatType.Roguelite)
        {
            rogueliteShipData.Clear();
            rogueliteCombatData.Clear();
            rogueliteCombatData.shouldGenerateNew = true;
            rogueliteCombatData.gameMode = gameMode;
            rogueliteCombatData.resetCount = 2;
        }
        else if(combatType == CombatType.TutorialCombat)
        {
            tutorialCombatData.Clear();
        }
        else
        {
            warpNineShipData.Clear();
            warpNineCombatData.Clear();
            warpNineCombatData.shouldGenerateNew = true;
            warpNineCombatData.gameMode = gameMode;
        }
    }

    /// <summary>
    /// Maps each slot field to its sid in SaveManager's single save file.
    /// </summary>
    private class Saver
    {
        private readonly SaveManager saver;

        public Saver(SaveManager _saver)
        {
            saver = _saver;
        }
        
        /// <summary>
        /// The writes run in a coroutine on Common.mono. StartCoroutine runs up to the first yield
        /// at once, so the mode branch is chosen by the current type at call time. Each Save
        /// rereads and rewrites the whole file, and the waits spread the writes one per frame: six
        /// for roguelite, five for skirmish. The objects are serialized when each write runs, so
        /// changes made in the meantime are included.
        /// </summary>
        public void SaveData(ShipData skirmishShipData, ShipData warpNineShipData, ShipData rogueliteShipData,
                             AdditionalData skirmishCombatData, AdditionalData warpNineCombatData,
                             AdditionalData rogueliteCombatData, ProgressSaveData progressData, 
                             AchievementsData achievementsData, CommonSettings commonData,
                             AdditionalData tutorialCombatData, TutorialProgress tutorialProgress,
                             RogueliteData rogueliteData, ShipData tutorialShipData)
        {
            Common.mono.StartCoroutine(LoadNext());
            IEnumerator LoadNext()
            {
                // Only the current mode's group is written. A type matching none of these branches
                // saves just the three shared entries below.
                if (Common.manager.gameManager.CurrentType == CombatType.Roguelite)
                {
                    saver.Save<ShipData>(rogueliteShipData, SaveManager.CloudFileName, SaveManager.ROGUELITE_SHIP_TAG);
                    yield return new WaitForEndOfFrame();
                    saver.Save<AdditionalData>(rogueliteCombatData, SaveManager.CloudFileName, SaveManager.ROGUELITE_PROGRESS_TAG);
                    yield return new WaitForEndOfFrame();
                    saver.Save<RogueliteData>(rogueliteData, SaveManager.CloudFileName, SaveManager.ROGUELITE_DATA_TAG);
                    yield return new WaitForEndOfFrame();
                }
                else if(Common.manager.gameManager.CurrentType == CombatType.TutorialCombat)
                {
                    saver.Save<TutorialProgress>(tutorialProgress, SaveManager.CloudFileName, SaveManager.TUTORIAL_PROGRESS_TAG);
                    yield return new WaitForEndOfFrame();
                    saver.Save<AdditionalData>(tutorialCombatData, SaveManager.CloudFileName, SaveManager.TUTORIAL_COMBAT_DATA);
                    yield return new WaitForEndOfFrame();
                    saver.Save<ShipData>(tutorialShipData, SaveManager.CloudFileName, SaveManager.TUTORIAL_SHIP_DATA);
                    yield return new WaitForEndOfFrame();
                }
                else if (Common.manager.gameManager.CurrentType == CombatType.EternalBattle)
                {
                    saver.Save<ShipData>(skirmishShipData, SaveManager.CloudFileName, SaveManager.SKIRMISH_SHIP_TAG);
                    yield return new WaitForEndOfFrame();
                    saver.Save<AdditionalData>(skirmishCombatData, SaveManager.CloudFileName, SaveManager.SKIRMISH_PROGRESS_TAG);
                    yield return new WaitForEndOfFrame();
                }
                else if (Common.manager.gameManager.CurrentType == CombatType.WarpNine)
                {
                    saver.Save<ShipData>(warpNineShipData, SaveManager.CloudFileName, SaveManager.WARP_NINE_SHIP_TAG);
                    yield return new WaitForEndOfFrame();
                    saver.Save<AdditionalData>(warpNineCombatData, SaveManager.CloudFileName, SaveManager.WARP_NINE_PROGRESS_TAG);
                    yield return new WaitForEndOfFrame();
                }

                // Novel progress, achievements and settings are written on every save, whatever
                // the mode.
                saver.Save<ProgressSaveData>(progressData, SaveManager.CloudFileName, SaveManager.NOVEL_TAG);
                yield return new WaitForEndOfFrame();

                saver.Save<AchievementsData>(achievementsData, SaveManager.CloudFileName, SaveManager.ACHIEVEMENTS_TAG);
                yield return new WaitForEndOfFrame();

                saver.Save<CommonSettings>(commonData, SaveManager.CloudFileName, SaveManager.SETTINGS_TAG);
                yield return new WaitForEndOfFrame();
            }
        }

        /// <summary>
        /// Thirteen Load calls, each rereading and parsing the whole file and decrypting one entry;
        /// missing entries come back as new objects.
        /// </summary>
        public void LoadData(ShipSlot slot)
        {
            slot.skirmishShipData = saver.Load<ShipData>(SaveManager.CloudFileName, SaveManager.SKIRMISH_SHIP_TAG);
            slot.warpNineShipData = saver.Load<ShipData>(SaveManager.CloudFileName, SaveManager.WARP_NINE_SHIP_TAG);
            slot.rogueliteShipData = saver.Load<ShipData>(SaveManager.CloudFileName, SaveManager.ROGUELITE_SHIP_TAG);

            slot.skirmishCombatData = saver.Load<AdditionalData>(SaveManager.CloudFileName, SaveManager.SKIRMISH_PROGRESS_TAG);
            slot.warpNineCombatData = saver.Load<AdditionalData>(SaveManager.CloudFileName, SaveManager.WARP_NINE_PROGRESS_TAG);
            slot.rogueliteCombatData = saver.Load<AdditionalData>(SaveManager.CloudFileName, SaveManager.ROGUELITE_PROGRESS_TAG);

            slot.progressData = saver.Load<ProgressSaveData>(SaveManager.CloudFileName, SaveManager.NOVEL_TAG);

            slot.achievementsData = saver.Load<AchievementsData>(SaveManager.CloudFileName, SaveManager.ACHIEVEMENTS_TAG);

            // Read before the next line replaces commonData, so the flag comes from the settings
            // object the slot already holds, not from the file.
            slot.needUpdateControlSettings = saver.LoadSettings().needUpdateSettingsv4;
            slot.commonData = saver.Load<CommonSettings>(SaveManager.CloudFileName, SaveManager.SETTINGS_TAG);

            slot.tutorialProgress = saver.Load<TutorialProgress>(SaveManager.CloudFileName, SaveManager.TUTORIAL_PROGRESS_TAG);
            slot.rogueliteData = saver.Load<RogueliteData>(SaveManager.CloudFileName, SaveManager.ROGUELITE_DATA_TAG);
            slot.tutorialCombatData = saver.Load<AdditionalData>(SaveManager.CloudFileName, SaveManager.TUTORIAL_COMBAT_DATA);

            slot.tutorialShipData = saver.Load<ShipData>(SaveManager.CloudFileName, SaveManager.TUTORIAL_SHIP_DATA);
        }
    }
}
