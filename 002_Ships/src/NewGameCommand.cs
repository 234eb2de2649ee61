/*
 * Runs a two-step new-game dialog on the shared vertical modal panel: the first step picks a
 * combat type, the second a difficulty, and the chosen pair starts a loader coroutine. Each dialog
 * maps button labels to actions and to description keys through two dictionaries, which must use
 * the same labels. The loaders run on Common.mono because this class is not a MonoBehaviour and
 * cannot start coroutines itself. Skirmish and roguelite create a save, show the load screen and
 * wait one real second before loading their scene, while warp nine resets the current combat data
 * and hands over to the warp battle signal.
 */
using System.Collections;
using UnityEngine;

public class NewGameCommand
{

    public void Execute()
    {
        Debug.Log(GetType() + ": Execute");
        LoadModalChooseType();
    }

    void LoadModalChooseType()
    {
        // The labels are the dictionary keys; the Skirmish button maps to
        // CombatType.EternalBattle.
        ModalPanelView modalPanelView = Common.manager.verticalModalPanelView;
        ModalDialogProperties properties 
            = new ModalDialogProperties()
            {
                buttonsHeaderAndAction = new System.Collections.Generic.Dictionary<string, UnityEngine.Events.UnityAction>()
                {
                    {"Roguelite",() =>  LoadModalChooseDifficulty(CombatType.Roguelite)},
                    {"Skirmish",() =>  LoadModalChooseDifficulty(CombatType.EternalBattle)},
                    {"Warp Nine",() =>  LoadModalChooseDifficulty(CombatType.WarpNine)}
                },
                buttonsDescriptions = new System.Collections.Generic.Dictionary<string, string>()
                {
                    {"Roguelite", "roguelite_desc"},
                    {"Skirmish", "skirmish_desc"},
                    {"Warp Nine", "warp_nine_desc"}
                },
                caption = "CampaignOrSkrimishCaption"
            };

        modalPanelView.StartModal(properties);
    }

    /// <summary>
    /// Each button's closure captures combatType, so the difficulty buttons start the loader for
    /// the type picked in the first dialog.
    /// </summary>
    void LoadModalChooseDifficulty(CombatType combatType)
    {
        ModalPanelView modalPanelView = Common.manager.verticalModalPanelView;
        ModalDialogProperties properties = new ModalDialogProperties()
        {
            buttonsHeaderAndAction = new System.Collections.Generic.Dictionary<string, UnityEngine.Events.UnityAction>
            {
                {"Story", () =>
                    {
                        // A combat type that matches none of these branches starts nothing.
                        if (combatType == CombatType.EternalBattle)
                        {
                            Common.mono.StartCoroutine(LoadNewSkirmish(GameMode.Story));
                        }
                        else if (combatType == CombatType.WarpNine)
                        {
                            Common.mono.StartCoroutine(LoadWarpNine(GameMode.Story));
                        }
                        else if (combatType == CombatType.Roguelite)
                        {
                            Common.mono.StartCoroutine(LoadRoguelite(GameMode.Story));
                        }
                    }},
                {"Adventure", () =>
                    {
                        if (combatType == CombatType.EternalBattle)
                        {
                            Common.mono.StartCoroutine(LoadNewSkirmish(GameMode.Adventure));
                        }
                        else if (combatType == CombatType.WarpNine)
                        {
                            Common.mono.StartCoroutine(LoadWarpNine(GameMode.Adventure));
                        }
                        else if (combatType == CombatType.Roguelite)
                        {
                            Common.mono.StartCoroutine(LoadRoguelite(GameMode.Adventure));
                        }
                    }},
                {"Trial", () =>
                {
                    if (combatType == CombatType.EternalBattle)
                    {
                        Common.mono.StartCoroutine(LoadNewSkirmish(GameMode.Trial));
                    }
                    else if (combatType == CombatType.WarpNine)
                    {
                        Common.mono.StartCoroutine(LoadWarpNine(GameMode.Trial));
                    }
                    else if (combatType == CombatType.Roguelite)
                    {
                        Common.mono.StartCoroutine(LoadRoguelite(GameMode.Trial));
                    }
                }}
            },
            buttonsDescriptions = new System.Collections.Generic.Dictionary<string, string>()
            {
                {"Story", "easy_mode"},
                {"Adventure", "normal_mode"},
                {"Trial", "hard_mode"}
            },
            caption = "ChooseDifficulty"
        };
        modalPanelView.StartModal(properties);
    }

    private IEnumerator LoadNewSkirmish(GameMode gameMode)
    {  
        Common.manager.gameManager.CurrentType = CombatType.EternalBattle;
        // Creates a fresh save for the chosen mode before the scene change.
        Common.manager.SaveManager.CreateSave(gameMode, CombatType.EternalBattle);
        Menu<MainMenuScreen>.Close();
        Menu<LoadScreen>.Open();
        // The realtime wait keeps the load screen up for one second even when timeScale is 0.
        yield return new WaitForSecondsRealtime(1f);
        LoadConstructor();
    }

    private IEnumerator LoadWarpNine(GameMode gameMode)
    {
        Common.manager.gameManager.CurrentType = CombatType.WarpNine;
        Common.manager.gameManager.LastType = CombatType.None;
        // Unlike the other loaders, no save is created here; the existing current combat data has
        // its warp-nine count reset to 0 and its weather set.
        Common.manager.SaveManager.LoadCurrentCombatData().warpNineCount = 0;
        Common.manager.SaveManager.LoadCurrentCombatData().weatherConditions = WeatherConditions.WarpedReality;
        Common.LoadWarpBattleSignal.Dispatch(gameMode);
        // The single yield lets this start the same way as the other loaders; all the work above
        // runs in the first frame.
        yield return null;
    }

    private IEnumerator LoadRoguelite(GameMode gameMode)
    {
        Common.manager.gameManager.CurrentType = CombatType.Roguelite;
        // LastType is cleared here as well, which the skirmish loader does not do.
        Common.manager.gameManager.LastType = CombatType.None;
        Common.manager.SaveManager.CreateSave(gameMode, CombatType.Roguelite);
        Menu<MainMenuScreen>.Close();
        Menu<LoadScreen>.Open();
        yield return new WaitForSecondsRealtime(1f);
        // Roguelite loads its own scene instead of the constructor.
        Common.LoadRogueliteSceneSignal.Dispatch();
    }

    private void LoadConstructor()
    {
        Common.LoadConstructorSceneSignal.Dispatch();
    }
}
