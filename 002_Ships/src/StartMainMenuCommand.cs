/*
 * Prepares the game when the main menu starts. It checks the engine version, frees the cursor,
 * links the sound sources, starts the menu music, applies the saved display, quality and locale
 * settings, and initialises achievements. When the achievement option is on, GetVersionGame
 * compares the running version with a published one and dispatches ShowNewVersionGameSignal if the
 * published version is newer.
 */
using DG.Tweening;
using Mgl;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class StartMainMenuCommand
{
    public void Execute()
    {
        // If the running engine version does not match the required one, the mismatch is logged
        // and quit is requested.
        if (Application.unityVersion != "2019.2.19f1")
        {
            Debug.LogError(string.Format("No correct unity version: need 2019.2.19f1, current " + Application.unityVersion, System.Array.Empty<object>()));
            Application.Quit();
        }
        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;
        Common.manager.SFXManager.source = Common.manager.musicManager.effectSource;

        Common.manager.SFXManager.uiSource = Common.manager.musicManager.uiSource;

        MusicInstaller.sceneMusicInstance(SceneGroups.Menu);
        Common.manager.gameSceneManager.Initialize();
        CommonSettings settings = Common.manager.SaveManager.LoadSettings();
        // Fullscreen is set to the inverse of the saved window-mode flag.
        Screen.SetResolution((int)settings.resolution.x, (int)settings.resolution.y, !settings.isWindowMode);
        QualitySettings.SetQualityLevel(settings.qualityLevel);
        QualitySettings.vSyncCount = settings.isVSync ? 1 : 0;
        // A locale of None leaves the current locale unchanged.
        if (settings.locale != I18n.Locales.None)
        {
            I18n.SetLocale(settings.locale);
        }
        Common.manager.achievementManager.Initialize(Common.DoneAchievementSignal, Common.manager.gameManager.GameType);
        if (Common.manager.achievementManager.option == (short)Option.ON)
        {
            Common.mono.StartCoroutine(GetVersionGame());
        }
        Resources.UnloadUnusedAssets();
    }


    /// <summary>
    /// Compares the dot-separated parts as integers from left to right, and the first part that
    /// differs decides. Example: a current version of 1.4.2 checked against 1.5.0 gives 1=1, then
    /// 5&gt;4, so the signal fires. Checked against 1.3.9, the 3&lt;4 ends the loop without firing
    /// it.
    /// </summary>
    private IEnumerator GetVersionGame()
    {
        var currentVersionSplits = Application.version;
        string[] currentVersion= currentVersionSplits.Split('.');
        var url = "https://store.example/versions/x-zenvazo/latest";
        WWW Query = new WWW(url);

        yield return Query;

        if (Query.error != null)
        {
            Debug.Log("Server does not respond: " + Query.error);
        }

        // A failed or empty store response falls back to the RemoteSettings value VersionGame,
        // which is compared the same way. An empty value skips the check.
        if (Query.error == null && Query.text != "")
        {
            var versionSplits = Query.text.Split('.');
            for (int i = 0; i < versionSplits.Length; i++)
            {
                if (int.Parse(versionSplits[i]) > int.Parse(currentVersion[i]))
                {
                    Common.ShowNewVersionGameSignal.Dispatch();
                    break;
                }
                else if(int.Parse(versionSplits[i]) < int.Parse(currentVersion[i]))
                {
                    break;
                }
            }
            
        }
        else
        {
            string unityServerVersion = RemoteSettings.GetString("VersionGame");
            if (unityServerVersion.Length > 0)
            {
                var versionSplits = unityServerVersion.Split('.');
                for (int i = 0; i < versionSplits.Length; i++)
                {
                    Debug.Log("Current version: " + currentVersionSplits + ", Store verstion: " + unityServerVersion);
                    if (int.Parse(versionSplits[i]) > int.Parse(currentVersion[i]))
                    {
                        Common.ShowNewVersionGameSignal.Dispatch();
                        Debug.Log("Unity cloud response version");
                        break;
                    }
                    else if (int.Parse(versionSplits[i]) < int.Parse(currentVersion[i]))
                    {
                        break;
                    }
                }
            }
        }

        // Waits one frame before disposing of the request.
        yield return null;

        Query.Dispose();
    }
}
