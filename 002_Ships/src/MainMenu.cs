/*
 * Keeps a single main-menu instance that owns the menu's signals and binds each one to its command
 * in Awake, and other code reaches those signals through the static properties. Init is called
 * when the main menu screen is shown. It republishes the modal panels to Common.manager, resets
 * the time scale, clears the queue and dispatches AppStartSignal, which runs StartMainMenuCommand.
 * Every static member reads the instance field, so an instance must have run Awake first.
 */
using UnityEngine;
using Mgl;
using TMPro;
using UnityEngine.UI;


[RequireComponent(typeof(MainMenuManager))]
public class MainMenu : MonoBehaviour
{
    public Signal AppStartSignal = new Signal();
    private Signal newGameSignal = new Signal();
    private Signal loadSaveGameSignal = new Signal();
    private Signal exitGameSignal = new Signal();
    private Signal loadTutorialCombatSceneSignal = new Signal();
    private Signal loadTutorialConstructorSceneSignal = new Signal();

    private MainMenuManager manager;

    private static MainMenu instance;
    public Text text;
    public static void Init()
    {
        instance._Init();
    }

    private void Awake()
    {
        // A second copy destroys its own object and returns before wiring anything, so only the
        // first instance's signals get command listeners.
        if (instance != null)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;

        manager = GetComponent<MainMenuManager>();

        AppStartSignal.AddListener(new StartMainMenuCommand().Execute);

        newGameSignal.AddListener(new NewGameCommand().Execute);

        loadSaveGameSignal.AddListener(new LoadSaveGameCommand().Execute);

        exitGameSignal.AddListener(new ExitGameCommand().Execute);

        loadTutorialCombatSceneSignal.AddListener(new LoadTutorialCombatSceneCommand().Execute);
        loadTutorialConstructorSceneSignal.AddListener(new LoadTutorialConstructorSceneCommand().Execute);

        Common.manager.verticalModalPanelView = manager.verticalModalView;
        Common.manager.horizontalModalPanelView = manager.horizontalModalView;
    }

    private void _Init()
    {
        Common.manager.verticalModalPanelView = manager.verticalModalView;
        Common.manager.horizontalModalPanelView = manager.horizontalModalView;
        Time.timeScale = 1f;
        Common.manager.QueueControl.ClearQueue();

        AppStartSignal.Dispatch();
    }

    /// <summary>
    /// Each static accessor below returns a member of the single instance and fails with a null
    /// reference if no MainMenu has run Awake yet.
    /// </summary>
    public static MainMenuManager Manager
    {
        get
        {
            return instance.manager;
        }
    }

    public static Signal NewGameSignal
    {
        get
        {
            return instance.newGameSignal;
        }
    }

    public static Signal LoadSaveGameSignal
    {
        get
        {
            return instance.loadSaveGameSignal;
        }
    }

    public static Signal ExitGameSignal
    {
        get
        {
            return instance.exitGameSignal;
        }
    }

    public static Signal LoadTutorialCombatSceneSignal
    {
        get
        {
            return instance.loadTutorialCombatSceneSignal;
        }
    }

    public static Signal LoadTutorialConstructorSceneSignal
    {
        get
        {
            return instance.loadTutorialConstructorSceneSignal;
        }
    }
}
