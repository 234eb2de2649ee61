/*
 * Holds references to shared game services; Awake looks up the game manager, controls and bug
 * reporting by type in the scene, replacing any values set in the inspector.
 */
using UnityEngine;

public class HelpManager : MonoBehaviour
{

    public BugReportingScript bugReporting;
    public Controls controlManager;
    public GameManager gameManager;
    public GameSceneManager gameSceneManager;
    public SFXManager sfxManager;

    private void Awake()
    {
        gameManager = FindObjectOfType<GameManager>();
        controlManager = FindObjectOfType<Controls>();
        bugReporting = FindObjectOfType<BugReportingScript>();
    }
}
