using System.Collections.Generic;
using Ships;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The combat input view: the signals the hotkeys dispatch, keyed by SignalNames (the mediator fills
/// them when initSignal is dispatched), the player ship they act on and the active gun indicator.
/// The static members reach the one view in the combat scene.
/// </summary>
public class CombatPlayerHotKeyView : MonoBehaviour
{
    private static CombatPlayerHotKeyView instance;

    public Dictionary<string, Signal> signals = new Dictionary<string, Signal>();
    /// <summary>
    /// True while the first gun is the active one: the fire keys then fire the left power.
    /// </summary>
    public bool isSwitchPower = true;
    public Ship ship;

    public Image activeGunUI;
    public Sprite mainGunSprite;
    public Sprite alterGunSprite;
    public Button menuBtn;

    public Signal initSignal = new Signal();
    public Signal pauseSignal = new Signal();
    public Signal CheckPauseSignal = new Signal();

    public static Dictionary<string, Signal> Signals
    {
        get { return instance.signals; }
    }

    public static bool IsSwitchPower
    {
        get { return instance.isSwitchPower; }
        set { instance.isSwitchPower = value; }
    }

    /// <summary>
    /// Dispatched by Init; the mediator's listener, added in its Awake, fills the signals before
    /// the listeners added later run.
    /// </summary>
    public static Signal InitSignal
    {
        get { return instance.initSignal; }
    }

    private void Awake()
    {
        instance = this;
    }

    public static void Init()
    {
        instance.initSignal.Dispatch();
    }

    public static void SetShip(Ship ship)
    {
        instance.ship = ship;
    }

    /// <summary>
    /// Toggles the pause, as the pause key does.
    /// </summary>
    public static void Pause()
    {
        instance.pauseSignal.Dispatch();
    }

    /// <summary>
    /// Starts the battle paused, with the hint shown.
    /// </summary>
    public static void CheckPause()
    {
        instance.CheckPauseSignal.Dispatch();
    }
}
