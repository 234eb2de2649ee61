using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Makes a bug report (Help, "bug report" button). The game has no reporting service to send it
/// to, so the report is built on the player's machine: the time, the game and engine versions,
/// the platform, the scene, the game mode, the locale and the screen and quality settings, written
/// as JSON to BugReports under the persistent data folder, whose path is logged.
/// </summary>
public class BugReportingScript : MonoBehaviour
{
    [Serializable]
    public class BugReport
    {
        public string created;
        public string gameVersion;
        public string unityVersion;
        public string platform;
        public string scene;
        public string gameMode;
        public string locale;
        public int screenWidth;
        public int screenHeight;
        public bool fullScreen;
        public int qualityLevel;
    }

    public void CreateBugReport()
    {
        DateTime now = DateTime.Now;
        BugReport report = new BugReport();
        report.created = now.ToString("yyyy-MM-dd HH:mm:ss");
        report.gameVersion = Application.version;
        report.unityVersion = Application.unityVersion;
        report.platform = Application.platform.ToString();
        report.scene = SceneManager.GetActiveScene().name;
        report.gameMode = Common.manager.gameManager.CurrentType.ToString();
        report.locale = Mgl.I18n.GetLocale().ToString();
        report.screenWidth = Screen.width;
        report.screenHeight = Screen.height;
        report.fullScreen = Screen.fullScreen;
        report.qualityLevel = QualitySettings.GetQualityLevel();

        string directory = Path.Combine(Application.persistentDataPath, "BugReports");
        Directory.CreateDirectory(directory);
        string path = Path.Combine(directory, "BugReport " + now.ToString("yyyy-MM-dd HH-mm-ss") + ".json");
        File.WriteAllText(path, JsonUtility.ToJson(report, true));
        Debug.Log("Bug report saved: " + path);
    }
}
