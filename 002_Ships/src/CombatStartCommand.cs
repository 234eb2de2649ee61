/*
 * Runs the combat scene's start-up as a coroutine on the shared MonoBehaviour. It applies weather
 * in some modes, clears leftover state, initializes managers, and dispatches the creation signals
 * in a fixed order: player ship, hotkey view, enemy formation, enemy spawn, then win/lose. It then
 * applies the saved settings and, after short waits, shows the HUD again and opens the loading
 * gate.
 */
using System.Collections;
using UnityEngine;

public class CombatStartCommand
{
    public void Execute()
    {
        Common.mono.StartCoroutine(IExecute());
    }
    IEnumerator IExecute()
    {
        // The stat panel stays hidden during set-up and is shown again only after the one-second
        // real-time wait below.
        Combat.Manager._settings.hudManager.statPanel.SetActive(false);
        if (Common.manager.gameManager.CurrentType == CombatType.WarpNine || Common.manager.gameManager.CurrentType == CombatType.Roguelite)
        {
            // Weather applies only in WarpNine and Roguelite modes and attaches to the enemy
            // formation. When the factory returns null, the HUD counter and the activation are
            // skipped.
            WeatherCondition weatherCondition = WeatherConditionFactory.AddWeatherCondition(Common.manager.SaveManager.LoadCurrentCombatData().weatherConditions, Combat.Manager.enemyFormationView.gameObject);
            if (weatherCondition != null)
            {
                Combat.Manager._settings.hudManager.AddWeatherConditionCounter(Common.manager.SaveManager.LoadCurrentCombatData().weatherConditions);
                weatherCondition.Activate();
            }
        }

        Common.TutorialManager.tutorialPanelView.Hide();

        // Outside the tutorial combat, the combat tutorial panel object is destroyed outright
        // rather than only hidden.
        if (Common.manager.gameManager.CurrentType != CombatType.TutorialCombat)
        {
            GameObject.Destroy(Combat.TutorialManager.tutorialPanelView.gameObject);
        }


        // Recovery state and the command queue are cleared before any new commands are issued for
        // this fight.
        RecoverShipCommand.Clear();

        Common.manager.QueueControl.ClearQueue();
               
        Common.manager.gameSceneManager.Initialize();
        Common.manager.achievementManager.Initialize(Common.DoneAchievementSignal, Common.manager.gameManager.GameType);

        Combat.Manager.collisionManager.Initialize();

        Combat.CreatePlayerShipSignal.Dispatch();

        CombatPlayerHotKeyView.Init();
        Combat.InitEnemyFormationSignal.Dispatch();
        Combat.SpawnEnemySignal.Dispatch();
        Combat.InitWinLoseManagerSignal.Dispatch();
        Common.manager.SFXManager.source = Common.manager.musicManager.effectSource;
        Common.manager.SFXManager.uiSource = Common.manager.musicManager.uiSource;
        if (Common.manager.gameManager.CurrentType == CombatType.TutorialCombat)
        {
            MusicInstaller.sceneMusicInstance(SceneGroups.Tutorial);
        }
        else
        {
            MusicInstaller.sceneMusicInstance(SceneGroups.Combat);
        }
        Common.manager.isEquipInfo = false;

        var settings = Common.manager.SaveManager.LoadSettings(); 
        Common.manager.gameManager.ShowDamageUI = settings.isShowDamageUI;
        // Full screen is the opposite of the saved window-mode flag. vSync is either every frame
        // or off.
        Screen.SetResolution((int)settings.resolution.x, (int)settings.resolution.y, !settings.isWindowMode);
        QualitySettings.SetQualityLevel(settings.qualityLevel);
        QualitySettings.vSyncCount = settings.isVSync ? 1 : 0;
        // A Null locale leaves the current language unchanged.
        if (settings.locale != Mgl.I18n.Locales.Null)
        {
            Mgl.I18n.SetLocale(settings.locale);
        }
        Cursor.visible = false;
        Resources.UnloadUnusedAssets();

        Combat.EndCombatStartSignal.Dispatch();
        // This wait uses real time, so it still ends when Time.timeScale is 0. The later 0.5 s
        // wait uses scaled time instead.
        yield return new WaitForSecondsRealtime(1f);
        Combat.Manager._settings.hudManager.statPanel.SetActive(true);
        LoadScreen.OpenGate(false);
        yield return new WaitForSeconds(0.5f);
        Common.TutorialManager.tutorialPanelView.Init();
        CombatPlayerHotKeyView.CheckPause();
        Menu<LoadScreen>.CloseAll();
    }
}
