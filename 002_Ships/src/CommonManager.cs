/*
 * Holds references to the game's shared managers, views and data assets, which other code reaches
 * through Common.manager. Some references come from the inspector, five are replaced by a scene
 * search in Awake, and QueueControl is found lazily on first access. The GameObject is kept across
 * scene loads.
 */
using Achievements;
using Settings;
using Ships;
using UnityEngine;

public class CommonManager : MonoBehaviour
{
    #region private fields

    private AchievementsDescriptionView achievementsDescriptionView;
    
    [SerializeField]
    private SaveManager saveManager;
    public SFXManager SFXManager;
    public Controls controls;
    public GameManager gameManager;
    public MusicManager musicManager;
    public SteamManager steamManager;
    public BugReportingScript bugReporting;
    public GameSceneManager gameSceneManager;
    public ModalPanelView verticalModalPanelView;
    public ModalPanelView horizontalModalPanelView;
    public ConstantSetup constantSetupScriptable;
    public AchievementManager achievementManager;
    [SerializeField]
    private QueueControl queueControl;
    public ShipTextures shipTextures;
    public WaveSettings waveSettings;
    public WeatherConditionData weatherConditions;
	
    #endregion

    #region public fields
    
    public SaveManager SaveManager { get { return saveManager; } }

    public AchievementsDescriptionView AchievementsDescriptionView
    {
        get { return achievementsDescriptionView; }

        set { achievementsDescriptionView = value; }
    }

    public QueueControl QueueControl
    {
	    get
	    {
		    if (queueControl == null)
		    {
                // The search runs only while the cached value is null, so if no QueueControl
                // exists, every access searches the scene again.
                queueControl = FindObjectOfType<QueueControl>();
            }
		    return queueControl;
      }
    }
    
    public bool isEquipInfo;
    #endregion

    #region private methods

    private void Awake()
    {
	    DontDestroyOnLoad(gameObject);
		// FindObjectOfType returns null when no active object of that type exists, so these
		// assignments overwrite any inspector value, even with null.
		gameManager = FindObjectOfType<GameManager>();
		controls = FindObjectOfType<Controls>();
		musicManager = FindObjectOfType<MusicManager>();
		steamManager = FindObjectOfType<SteamManager>();
		bugReporting = FindObjectOfType<BugReportingScript>();
    }
    
    #endregion
}
