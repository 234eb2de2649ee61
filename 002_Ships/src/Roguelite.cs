/*
 * Singleton behaviour for the roguelite map scene that owns every map signal and exposes each one
 * through a static property. In Awake it resets a few shared flags, starts the load-screen
 * coroutine and binds each signal to the Execute method of a fresh command object. Start then
 * dispatches either the new-map or the load-map signal. FixedUpdate forwards each physics step
 * through the tick signal. Other code reaches the signals, the RogueliteManager and the behaviour
 * itself only through the static instance, so every accessor needs Awake to have run first.
 */
using Ships;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Roguelite : MonoBehaviour
{
    /// <summary>
    /// One activation signal per point kind, each carrying the view of the point that was
    /// activated.
    /// </summary>
    private Signal<RoguelitePointView> activateResourcesPointSignal = new Signal<RoguelitePointView>();
    private Signal<RoguelitePointView> activateEmptyPointSignal = new Signal<RoguelitePointView>();
    private Signal<RoguelitePointView> activateBattlePointSignal = new Signal<RoguelitePointView>();
    private Signal<RoguelitePointView> activateEventPointSignal = new Signal<RoguelitePointView>();
    private Signal<RoguelitePointView> activatePortalPointSignal = new Signal<RoguelitePointView>();

    private Signal generateNewPointsSignal = new Signal();
    private Signal generateNewLinesSignal = new Signal();
    private Signal addPortalSignal = new Signal();

    private Signal checkFuelSignal = new Signal();
    private Signal<SpriteRenderer, RoguelitePointType> setSpriteRoguelitePointSignal = new Signal<SpriteRenderer, RoguelitePointType>();

    private Signal loadMapSignal = new Signal();
    private Signal<bool> savePointsSignal = new Signal<bool>();
    private Signal<int> moveToPointSignal = new Signal<int>();
    private Signal newMapSignal = new Signal();
    private Signal createEquipmentButtonSignal = new Signal();

    private Signal tickFixedUpdateSignal = new Signal();

    RogueliteManager manager;

    /// <summary>
    /// Set by the first Awake; every static property dereferences it, so reading one before that
    /// Awake throws a NullReferenceException.
    /// </summary>
    private static Roguelite instance;

    private void Awake()
    {
        // A second Roguelite destroys its own GameObject and returns before any wiring, so only
        // the first instance registers listeners.
        if(instance != null)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        manager = GetComponent<RogueliteManager>();

        // Restores normal time speed and shows the cursor, so the 0.5 second wait in IExecute runs
        // in real seconds.
        Time.timeScale = 1;
        Cursor.visible = true;

        // Clears the shared queue and turns off flags on the saved roguelite data and the common
        // manager when the map scene starts.
        Common.manager.QueueControl.ClearQueue();
        Common.manager.SaveManager.LoadRogueliteData().isLoadConstructor = false;
        Common.manager.isEquipInfo = false;

        // Started on Common.mono rather than on this object, so the coroutine follows that
        // behaviour's lifetime.
        Common.mono.StartCoroutine(IExecute());

        // Each signal gets one listener, a new command's Execute; this happens in Awake so the
        // dispatch in Start already reaches a registered command.
        activateResourcesPointSignal.AddListener(new ActivateResourcesPointCommand().Execute);
        activateEmptyPointSignal.AddListener(new ActivateEmptyPointCommand().Execute);
        activateBattlePointSignal.AddListener(new ActivateBattlePointCommand().Execute);
        activateEventPointSignal.AddListener(new ActivateEventPointCommand().Execute);
        activatePortalPointSignal.AddListener(new ActivatePortalPointCommand().Execute);

        generateNewPointsSignal.AddListener(new GenerateNewPointsCommand().Execute);
        generateNewLinesSignal.AddListener(new GenerateNewLinesCommand().Execute);

        checkFuelSignal.AddListener(new CheckFuelCommand().Execute);
        setSpriteRoguelitePointSignal.AddListener(new SetSpriteRoguelitePointCommand().Execute);
        addPortalSignal.AddListener(new AddPortalCommand().Execute);

        loadMapSignal.AddListener(new LoadMapCommand().Execute);
        savePointsSignal.AddListener(new SavePointsCommand().Execute);
        moveToPointSignal.AddListener(new MoveToPointCommand().Execute);
        newMapSignal.AddListener(new NewMapCommand().Execute);
        createEquipmentButtonSignal.AddListener(new CreateEquipmentButtonsCommand().Execute);
    }

    private void Start()
    {
        // A fresh map is built when either the combat data asks for generation or the roguelite
        // data asks for a new grid; otherwise the saved map is restored.
        if(Common.manager.SaveManager.LoadCurrentCombatData().shouldGenerateNew || Common.manager.SaveManager.LoadRogueliteData().needCreateNewGrid)
        {
            NewMapSignal.Dispatch();
        }
        else
        {
            LoadMapSignal.Dispatch();
        }
    }

    private void FixedUpdate()
    {
        // Passes every physics step on to whatever has subscribed to TickFixedUpdateSignal.
        TickFixedUpdateSignal.Dispatch();
    }

    /// <summary>
    /// The RogueliteManager found on this GameObject in Awake; null if the object has none.
    /// </summary>
    public static RogueliteManager Manager
    {
        get
        {
            return instance.manager;
        }
    }

    /// <summary>
    /// Opens the load-screen gate, waits half a second, then closes every LoadScreen menu.
    /// </summary>
    IEnumerator IExecute()
    {
        LoadScreen.OpenGate(false);
        yield return new WaitForSeconds(0.5f);
        Menu<LoadScreen>.CloseAll();
    }

    /// <summary>
    /// The singleton returned as a plain MonoBehaviour.
    /// </summary>
    public static MonoBehaviour mono
    {
        get
        {
            return instance;
        }
    }

    /// <summary>
    /// Each accessor from here on returns the matching field of the singleton; callers subscribe to
    /// or dispatch that shared signal.
    /// </summary>
    public static Signal<RoguelitePointView> ActivateResourcesPointSignal
    {
        get
        {
            return instance.activateResourcesPointSignal;
        }
    }

    public static Signal<RoguelitePointView> ActivateEmptyPointSignal
    {
        get
        {
            return instance.activateEmptyPointSignal;
        }
    }

    public static Signal<RoguelitePointView> ActivateBattlePointSignal
    {
        get
        {
            return instance.activateBattlePointSignal;
        }
    }

    public static Signal<RoguelitePointView> ActivateEventPointSignal
    {
        get
        {
            return instance.activateEventPointSignal;
        }
    }

    public static Signal<RoguelitePointView> ActivatePortalPointSignal
    {
        get
        {
            return instance.activatePortalPointSignal;
        }
    }

    public static Signal GenerateNewPointsSignal
    {
        get
        {
            return instance.generateNewPointsSignal;
        }
    }

    public static Signal GenerateNewLinesSignal
    {
        get
        {
            return instance.generateNewLinesSignal;
        }
    }

    public static Signal CheckFuelSignal
    {
        get
        {
            return instance.checkFuelSignal;
        }
    }

    public static Signal<SpriteRenderer, RoguelitePointType> SetSpriteRoguelitePointSignal
    {
        get
        {
            return instance.setSpriteRoguelitePointSignal;
        }
    }

    public static Signal AddPortalSignal
    {
        get
        {
            return instance.addPortalSignal;
        }
    }

    public static Signal LoadMapSignal
    {
        get
        {
            return instance.loadMapSignal;
        }
    }

    public static Signal<bool> SavePointsSignal
    {
        get
        {
            return instance.savePointsSignal;
        }
    }

    public static Signal<int> MoveToPointSignal
    {
        get
        {
            return instance.moveToPointSignal;
        }
    }

    public static Signal NewMapSignal
    {
        get
        {
            return instance.newMapSignal;
        }
    }

    public static Signal CreateEquipmentButtonSignal
    {
        get
        {
            return instance.createEquipmentButtonSignal;
        }
    }

    public static Signal TickFixedUpdateSignal
    {
        get
        {
            return instance.tickFixedUpdateSignal;
        }
    }
}
