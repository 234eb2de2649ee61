using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Makes a bug report (Help, "bug report" button): it gathers the time, the game and engine
/// versions, the platform, the scene, the game mode, the locale and the screen and quality
/// settings, then shows its form, where the player types the summary and sends or cancels it (the
/// form's Send and Cancel buttons call SubmitBugReport and CancelBugReport, set in the scene). The
/// game has no reporting service to send it to, so Send writes the report on the player's
/// machine, as JSON to BugReports under the persistent data folder, whose path is logged.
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
        public string summary;
    }

    public GameObject bugReportForm;
    public InputField summaryInput;

    public BugReportingState State { get; private set; }

    private DateTime created;
    private BugReport report;

    public void CreateBugReport()
    {
        State = BugReportingState.CreatingBugReport;
        created = DateTime.Now;
        report = new BugReport();
        report.created = created.ToString("yyyy-MM-dd HH:mm:ss");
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

        summaryInput.text = "";
        bugReportForm.SetActive(true);
        State = BugReportingState.ShowingForm;
    }

    /// <summary>
    /// Send: the report, with the summary as typed, is written and the form closes.
    /// </summary>
    public void SubmitBugReport()
    {
        State = BugReportingState.SubmittingForm;
        report.summary = summaryInput.text;
        string directory = Path.Combine(Application.persistentDataPath, "BugReports");
        Directory.CreateDirectory(directory);
        string path = Path.Combine(directory, "BugReport " + created.ToString("yyyy-MM-dd HH-mm-ss") + ".json");
        File.WriteAllText(path, JsonUtility.ToJson(report, true));
        Debug.Log("Bug report saved: " + path);
        CloseForm();
    }

    /// <summary>
    /// Cancel: the form closes and the report is dropped.
    /// </summary>
    public void CancelBugReport()
    {
        CloseForm();
    }

    private void CloseForm()
    {
        bugReportForm.SetActive(false);
        report = null;
        State = BugReportingState.Idle;
    }
}
