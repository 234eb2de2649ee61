/*
 * Acts as a game-wide service locator and event hub. One persistent instance holds the
 * CommonManager, a PoolManager, a TutorialManager slot and a set of signals, and static properties
 * expose them by reading that stored instance. Awake keeps the first instance alive across scene
 * loads and destroys later copies. It then binds each command signal to the Execute of a fresh
 * command object, so other code loads scenes, opens menus, pools objects or shows dialogs just by
 * dispatching. Update and FixedUpdate relay Unity's frame callbacks as tick signals. Every static
 * accessor except HitAim dereferences the instance, so none may be used before this Awake has run.
 */
using Achievements;
using UnityEngine;
using UnityEngine.SceneManagement;
using Scene = UnityEngine.SceneManagement.Scene;

/// <summary>
/// CommonManager is required on the same GameObject because Awake fetches it with GetComponent and
/// then reads its SaveManager.
/// </summary>
[RequireComponent(typeof(CommonManager))]
public class Common : MonoBehaviour
{
	#region private fields

	private CommonManager _manager;
	private TutorialManager tutorialManager;
	private PoolManager poolManager;
	/// <summary>
	/// The one live Common, set in Awake by the first copy and read by every static accessor below.
	/// </summary>
	private static Common instance;

	#endregion

	#region public fields

	/// <summary>
	/// Throws NullReferenceException if read while instance is still null, for example from another
	/// script's Awake that runs before this one.
	/// </summary>
	public static CommonManager manager { get { return instance._manager; } }
	/// <summary>
	/// Exposes the persistent behaviour so plain command classes can start coroutines on it. Those
	/// coroutines keep running through single-mode scene loads because this GameObject is kept
	/// across them.
	/// </summary>
	public static MonoBehaviour mono {get { return instance; }}

	// зависимости
	public static Signal<AchievementsDoneVO> DoneAchievementSignal { get { return instance.doneAchievementSignal; } }
	public static Signal ShowNewVersionGameSignal { get { return instance.showNewVersionGameSignal; } }
	public static Signal ShowMacOSInfoSignal { get { return instance.showMacOSInfoSignal; } }
	
	public static Signal<string, LoadSceneMode> LoadSceneAsyncSignal { get { return instance.loadSceneAsyncSignal; } }
	public static Signal<string, SceneGroups, LoadSceneMode> LoadSceneByNameSignal { get { return instance.loadSceneByNameSignal; } }

	public static LoadConstructorSceneSignal LoadConstructorSceneSignal { get { return instance.loadConstructorSceneSignal; } }
	public static LoadNovelSceneSignal LoadNovelSceneSignal { get { return instance.loadNovelSceneSignal; } }

	public static LoadSettingsSceneSignal LoadSettingsSceneSignal { get { return instance.loadSettingsSceneSignal; } }
	public static LoadControlsSceneSignal LoadControlsSceneSignal { get { return instance.loadControlsSceneSignal; } }
	public static LoadEscMenuSceneSignal LoadEscMenuSceneSignal { get { return instance.loadEscMenuSceneSignal; } }
	public static LoadManualSignal LoadManualSignal {get {return instance.loadManualSignal; } }
	public static LoadMainMenuSceneSignal LoadMainMenuSceneSignal { get { return instance.loadMainMenuSceneSignal; } }

	public static CloseByNameAdditiveSceneSignal CloseByNameAdditiveSceneSignal { get { return instance.closeByNameAdditiveSceneSignal; } }
	public static EscapeKeySignal EscapeKeySignal { get { return instance.escapeKeySignal; } }

	public static Signal<PoolObjectVO> CreateObjectInPoolSignal { get { return instance.createObjectInPoolSignal; } }
	public static Signal<PoolObjectVO> ReuseObjectInPoolSignal { get { return instance.reuseObjectInPoolSignal; } }
	public static PoolManager PoolManager { get { return instance.poolManager; } }
	/// <summary>
	/// The setter replaces the stored signal object itself, so listeners added to the previous
	/// TickUpdateSignal stop receiving Update ticks.
	/// </summary>
	public static TickUpdateSignal TickUpdateSignal { get { return instance.tickUpdateSignal; } set { instance.tickUpdateSignal = value; } }
	public static TickFixedUpdateSignal TickFixedUpdateSignal { get { return instance.tickFixedUpdateSignal; } }
	/// <summary>
	/// Awake never assigns this slot, so it stays null until some caller stores a TutorialManager
	/// through the setter.
	/// </summary>
	public static TutorialManager TutorialManager { get { return instance.tutorialManager; } set { instance.tutorialManager = value; } }
	public static Signal ShowInfoShipSignal { get { return instance.showInfoShipSignal; } }
	public static LoadCombatSceneSignal LoadCombatSceneSignal { get { return instance.loadCombatSceneSignal; } }
	public static Signal ChangeResolutionSignal { get { return instance.changeResolutionSignal; } }
	public static LoadWarpBattleSignal LoadWarpBattleSignal { get { return instance.loadWarpBattleSignal; } }
	public static LoadRogueliteSceneSignal LoadRogueliteSceneSignal { get { return instance.loadRougeliteSceneSignal; } }

    public static Signal<int, int> UpdateExpSignal { get { return instance.updateExpSignal; } }
    /// <summary>
    /// Set when a battle is won.
    /// </summary>
    public static bool HitAim { get; set; }

    // сигналы
    private Signal<AchievementsDoneVO> doneAchievementSignal = new Signal<AchievementsDoneVO>();
    private Signal showNewVersionGameSignal = new Signal();
    private Signal showMacOSInfoSignal = new Signal();

    // Сигнал события загрузки сцен!

    private Signal<string, LoadSceneMode> loadSceneAsyncSignal = new Signal<string, LoadSceneMode>();
    private Signal<string, SceneGroups, LoadSceneMode> loadSceneByNameSignal = new Signal<string, SceneGroups, LoadSceneMode>();

    // Сигнал загрузки конструктора
    private LoadConstructorSceneSignal loadConstructorSceneSignal = new LoadConstructorSceneSignal();

    // Cигнал загрузки новеллы 
    private LoadNovelSceneSignal loadNovelSceneSignal = new LoadNovelSceneSignal();
  
    //Сигнал загрузки сцен настроек
    private LoadSettingsSceneSignal loadSettingsSceneSignal = new LoadSettingsSceneSignal();
    private LoadControlsSceneSignal loadControlsSceneSignal = new LoadControlsSceneSignal();
    private LoadEscMenuSceneSignal loadEscMenuSceneSignal = new LoadEscMenuSceneSignal();
    private LoadManualSignal loadManualSignal = new LoadManualSignal();
    private LoadMainMenuSceneSignal loadMainMenuSceneSignal = new LoadMainMenuSceneSignal();

    private LoadCombatSceneSignal loadCombatSceneSignal = new LoadCombatSceneSignal();

    // Сигнал для удаления по имени
    private CloseByNameAdditiveSceneSignal closeByNameAdditiveSceneSignal = new CloseByNameAdditiveSceneSignal();
    private EscapeKeySignal escapeKeySignal = new EscapeKeySignal();
    private TickUpdateSignal tickUpdateSignal = new TickUpdateSignal();
    private TickFixedUpdateSignal tickFixedUpdateSignal = new TickFixedUpdateSignal();
    
    private Signal showInfoShipSignal = new Signal();

    private Signal changeResolutionSignal = new Signal();

    private LoadWarpBattleSignal loadWarpBattleSignal = new LoadWarpBattleSignal();
    
    private LoadRogueliteSceneSignal loadRougeliteSceneSignal = new LoadRogueliteSceneSignal();
    
    private Signal<int, int> updateExpSignal = new Signal<int, int>();

    
    //Сигналы Пулинга
    private Signal<PoolObjectVO> createObjectInPoolSignal = new Signal<PoolObjectVO>();
    private Signal<PoolObjectVO> reuseObjectInPoolSignal = new Signal<PoolObjectVO>();

    #endregion

    #region private methods

    /// <summary>
    /// The singleton check runs before anything else, so a duplicate Common never registers
    /// commands or touches settings.
    /// </summary>
    private void Awake()
    {
	    
        if (instance != null)
        {
            // Destroys the whole GameObject, including its CommonManager, not just this component,
            // and the return skips the rest of setup.
            Destroy(gameObject);
            return;
        }
        instance = this;
        // Keeps this object, and with it the coroutines started through mono, alive across scene
        // changes.
        DontDestroyOnLoad(gameObject);
	    if (Application.platform == RuntimePlatform.OSXPlayer)
	    {
		    // Set only on the macOS standalone player, and before LoadSettings runs further down
		    // in this method.
		    System.Environment.SetEnvironmentVariable("MONO_REFLECTION_SERIALIZER", "yes");
	    }
			
        // Создание менеджера Пулинга

        poolManager = new PoolManager();
		
		// Must come before the manager.SaveManager calls below, because the static manager
		// property returns this field.
		_manager = GetComponent<CommonManager>();
		
		//Добаление сигнала информации об открытой ачивке
		
	    doneAchievementSignal.AddListener(new DoneAchievementCommand().Execute);

        // Добаление сигнала показа информации о новой версии;
	    
        showNewVersionGameSignal.AddListener(new ShowNewVersionGameCommand().Execute);
        
        // Добаление сигнала показа информации о проблемах на MacOSX операционной системе;

        showMacOSInfoSignal.AddListener(new ShowMacOSInfoCommand().Execute);

        // Добавление сигнала об создании объекта из Пула
        
        createObjectInPoolSignal.AddListener(new CreateObjectInPoolCommand().Execute);
        
        // Добавление сигнала об открытии объекта из Пула

        reuseObjectInPoolSignal.AddListener(new ReuseObjectInPoolCommand().Execute);
        
        // Добавление сигнала загрузки сцен

        loadSceneAsyncSignal.AddListener(new LoadSceneAsyncCommand().Execute);
        // LoadSceneByNameSignal carries a scene name, a SceneGroups value and a load mode through
        // to its command's Execute.
        loadSceneByNameSignal.AddListener(new LoadSceneByNameCommand().Execute);

        // Добвление сигнала на загрузку конструктора
        loadConstructorSceneSignal.AddListener(new LoadConstructorSceneCommand().Execute);
	    loadNovelSceneSignal.AddListener(new LoadNovelSceneCommand().Execute);

        // Добавление сигналов на загрузку сцен
        loadSettingsSceneSignal.AddListener(new LoadSettingsSceneCommand().Execute);
        loadControlsSceneSignal.AddListener(new LoadControlsSceneCommand().Execute);
        loadMainMenuSceneSignal.AddListener(new LoadMainMenuSceneCommand().Execute);
		loadEscMenuSceneSignal.AddListener(new LoadEscMenuSceneCommand().Execute);
		loadManualSignal.AddListener(new LoadManualCommand().Execute);
		loadCombatSceneSignal.AddListener(new LoadCombatSceneCommand().Execute);
        
        // Добавление сигнала для удаления сцен по имени

        closeByNameAdditiveSceneSignal.AddListener(new CloseByNameAdditiveSceneCommand().Execute);

        // Добавление EscapeKeySignal

        escapeKeySignal.AddListener(new EscapeKeyCommand().Execute);
        
        loadWarpBattleSignal.AddListener(new LoadWarpBattleCommand().Execute);
        loadRougeliteSceneSignal.AddListener(new LoadRogueliteSceneCommand().Execute);
        // When the saved locale equals Locales.not, SetLocale is skipped and I18n keeps whatever
        // locale it already has.
        CommonSettings commonSetting = manager.SaveManager.LoadSettings();
	    if(commonSetting.locale != Mgl.I18n.Locales.not){
		    Mgl.I18n.SetLocale(commonSetting.locale);
	    }

	    // Sets isShowDamageUI to true on the object returned by a further LoadSettings call, on
	    // every startup and whatever the saved value is.
	    manager.SaveManager.LoadSettings().isShowDamageUI = true;
    }

    private void Update()
    {
	    // Forwards each rendered frame to TickUpdateSignal listeners. It reads through the static
	    // property, so a signal swapped in by the setter is the one dispatched.
	    TickUpdateSignal.Dispatch();
    }

    private void FixedUpdate()
    {
	    // Forwards each physics step to TickFixedUpdateSignal listeners, at the fixed timestep
	    // rather than the frame rate.
	    TickFixedUpdateSignal.Dispatch();
    }

    #endregion
}
