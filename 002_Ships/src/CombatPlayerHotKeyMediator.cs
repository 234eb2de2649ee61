/*
 * Turns polled control input into combat signals and keeps a pause flag. Awake waits for the
 * view's initSignal. Init then fills view.signals through HotKeys, subscribes OnHotKey to the tick
 * signal, and wires the menu and pause buttons. Each tick, OnHotKey handles the menu key and the
 * pause toggle. Only while unpaused and after the opening pause is set up does it also handle GUI,
 * gun power switching, slow motion, movement and firing, each by dispatching a signal looked up by
 * name. CrutchForPause, run when the view raises CheckPauseSignal, ties the space signal to the
 * pause toggle and sets combatStartPause, which unlocks gameplay input.
 */
using InControl;
using System;
using System.Collections;
using System.Collections.Generic;
using Ships;
using UnityEngine;
using UnityEngine.SceneManagement;

public class CombatPlayerHotKeyMediator : MonoBehaviour
{
    /// <summary>
    /// Only the listener added in CrutchForPause flips this, so it stays false until that setup has
    /// run and the space signal fires.
    /// </summary>
    private bool isPause;
    private GameObject pauseCanvas;
    /// <summary>
    /// False from Init until CrutchForPause finishes; it gates all gameplay input in OnHotKey.
    /// </summary>
    private bool combatStartPause;
    private CombatPlayerHotKeyView view;

    /// <summary>
    /// True while a loaded scene is named EscMenu. It is recomputed by scanning every loaded scene
    /// on each read, and OnHotKey reads it every tick.
    /// </summary>
    private bool isEscMenu
    {
        get 
        {
            Scene[] scenes = SceneManager.GetAllScenes();
            foreach (Scene s in scenes)
            {
                if (s.name == "EscMenu") return true;
            }
            return false;
        }
    }

    private void Awake()
    {
        view = GetComponent<CombatPlayerHotKeyView>();
        // Nothing else is wired until the view dispatches initSignal.
        view.initSignal.AddListener(Init);
    }

    public void OnDestroy()
    {
        OnRemove();
    }

    public virtual void Init()
    {
        // Must run before the listeners below, which look signals up in the table that HotKeys
        // fills.
        HotKeys();
        Common.TickUpdateSignal.AddListener(OnHotKey);
        view.menuBtn.onClick.AddListener(() =>
        {
            Common.LoadEscMenuSceneSignal.Dispatch();
        });
        // The pause button acts like the space key by dispatching the same Space entry.
        view.pauseSignal.AddListener(() =>
         {
             view.signals[SignalNames.Space.ToString()].Dispatch();
         });
        view.CheckPauseSignal.AddListener(() =>
        {
            // The coroutine waits a frame before hooking the space signal to pause.
            StartCoroutine(CrutchForPause(Combat.SpaceKeySignal));
        });
        // Reset here so gameplay input stays locked until CrutchForPause runs.
        combatStartPause = false;
    }

    public virtual void OnRemove()
    {
        Common.TickUpdateSignal.RemoveListener(OnHotKey);
    }

    public void OnHotKey()
    {
        // When unpaused, Space is dispatched first, so the pause toggle runs before Escape is
        // sent; when already paused, only Escape goes out.
        if (Common.manager.controls.controlActions.menu.WasPressed)
        {
            if (!isPause)
            {
                view.signals[SignalNames.Space.ToString()].Dispatch();
            }
            view.signals[SignalNames.Escape.ToString()].Dispatch();
        }
        
        // While the escape menu scene is loaded, neither the pause toggle nor any gameplay key is
        // read.
        if (!isEscMenu)
        {
            if (Common.manager.controls.controlActions.switchPause.WasPressed)
            {
                view.signals[SignalNames.Space.ToString()].Dispatch();
            }

            if (!isPause && combatStartPause)
            {
                if (Common.manager.controls.controlActions.switchGUI.WasPressed)
                {
                    view.signals[SignalNames.F.ToString()].Dispatch();
                }
                // Power switching only exists with a second gun. Both keys flip isSwitchPower the
                // same way: true shows the main-gun sprite and false the alternate one. Pressing
                // both keys in one tick flips it only once.
                if(view.ship.secondGun != null)
                {
                    if (Common.manager.controls.controlActions.switchPowerToMain.WasPressed)
                    {
                        view.isSwitchPower = !view.isSwitchPower;
                        if (view.isSwitchPower)
                        {
                            view.activeGunUI.sprite = view.mainGunSprite;
                        }
                        else
                        {
                            view.activeGunUI.sprite = view.alterGunSprite;
                        }
                    }
                    else if (Common.manager.controls.controlActions.switchPowerToAlter.WasPressed)
                    {
                        view.isSwitchPower = !view.isSwitchPower;
                        if (view.isSwitchPower)
                        {
                            view.activeGunUI.sprite = view.mainGunSprite;
                        }
                        else
                        {
                            view.activeGunUI.sprite = view.alterGunSprite;
                        }
                    }
                }

                if (Common.manager.controls.controlActions.slowMo.WasPressed)
                {
                    view.signals[SignalNames.TripleSpeedSignal.ToString()].Dispatch();
                }

                // Movement and firing are read only while the ship object is active, and left wins
                // over right when both are held.
                if (view.ship.gameObject.activeSelf)
                {
                    if (Common.manager.controls.controlActions.movingLeft.IsPressed && !view.ship.blockMovementController)
                    {
                        view.signals[SignalNames.LeftMovingSignal.ToString()].Dispatch();
                    }
                    else if (Common.manager.controls.controlActions.movingRight.IsPressed && !view.ship.blockMovementController)
                    {
                        view.signals[SignalNames.RightMovingSignal.ToString()].Dispatch();
                    }

                    // Names the fire signal the primary branch dispatched this tick, or stays
                    // empty; the secondary checks below compare against it.
                    String buffer = "";
                    // Tutorial combat uses the same key mapping, but the tutorial panel can block
                    // each gun separately.
                    if (Common.manager.gameManager.CurrentType == CombatType.TutorialCombat)
                    {
                        // isSwitchPower picks the left-power signal when true and the right-power
                        // one when false; leftPower drives main fire and rightPower drives alter
                        // fire.
                        if (Common.manager.controls.controlActions.leftPower.IsPressed && !view.ship.blockAttackController)
                        {
                            if (view.isSwitchPower && !Common.TutorialManager.tutorialPanelView.blockMainFirstGun)
                            {
                                buffer = SignalNames.MainFireLeftPower.ToString();
                            }
                            else if (!view.isSwitchPower && !Common.TutorialManager.tutorialPanelView.blockMainSecondGun)
                            {
                                buffer = SignalNames.MainFireRightPower.ToString();
                            }
                            else
                            {
                                // A blocked gun ends OnHotKey for this tick, so the secondary fire
                                // checks and soul fire below are skipped too.
                                return;
                            }
                            view.signals[buffer].Dispatch();
                        }
                        else if (Common.manager.controls.controlActions.rightPower.IsPressed && !view.ship.blockAttackController)
                        {
                            if (view.isSwitchPower && !Common.TutorialManager.tutorialPanelView.blockAlterFirstGun)
                            {
                                buffer = SignalNames.AlterFireLeftPower.ToString();
                            }
                            else if (!view.isSwitchPower && !Common.TutorialManager.tutorialPanelView.blockAlterSecondGun)
                            {
                                buffer = SignalNames.AlterFireRightPower.ToString();
                            }
                            else
                            {
                                return;
                            }
                            view.signals[buffer].Dispatch();
                        }

                        // This is an else-if chain, so at most one secondary fire signal goes out
                        // per tick, tried in the order left main, right main, left alter, right
                        // alter. For example, with isSwitchPower true and leftPower and
                        // leftMainPower held, the primary branch sends MainFireLeftPower and sets
                        // buffer to that name. This check then fails and the chain moves on.
                        if (Common.manager.controls.controlActions.leftMainPower.IsPressed && buffer != SignalNames.MainFireLeftPower.ToString() && !view.ship.blockAttackController)
                        {
                            // Unlike in the primary branch, a blocked gun here is simply skipped
                            // without returning.
                            if (view.isSwitchPower && !Common.TutorialManager.tutorialPanelView.blockMainFirstGun)
                            {
                                view.signals[SignalNames.MainFireLeftPower.ToString()].Dispatch();
                            }
                            else if (!view.isSwitchPower && !Common.TutorialManager.tutorialPanelView.blockMainSecondGun)
                            {
                                view.signals[SignalNames.MainFireRightPower.ToString()].Dispatch();
                            }
                        }
                        else if (Common.manager.controls.controlActions.rightMainPower.IsPressed && buffer != SignalNames.MainFireRightPower.ToString() && !view.ship.blockAttackController)
                        {
                            // The right-hand keys mirror the left ones: with isSwitchPower true
                            // they send the right-power signal, and with it false the left-power
                            // one.
                            if (view.isSwitchPower && !Common.TutorialManager.tutorialPanelView.blockMainSecondGun)
                            {
                                view.signals[SignalNames.MainFireRightPower.ToString()].Dispatch();
                            }
                            else if (!view.isSwitchPower && !Common.TutorialManager.tutorialPanelView.blockMainFirstGun)
                            {
                                view.signals[SignalNames.MainFireLeftPower.ToString()].Dispatch();
                            }
                        }
                        else if (Common.manager.controls.controlActions.leftAlterPower.IsPressed && buffer != SignalNames.AlterFireLeftPower.ToString() && !view.ship.blockAttackController)
                        {
                            if (view.isSwitchPower && !Common.TutorialManager.tutorialPanelView.blockAlterFirstGun)
                            {
                                view.signals[SignalNames.AlterFireLeftPower.ToString()].Dispatch();
                            }
                            else if (!view.isSwitchPower && !Common.TutorialManager.tutorialPanelView.blockAlterSecondGun)
                            {
                                view.signals[SignalNames.AlterFireRightPower.ToString()].Dispatch();
                            }
                        }
                        else if (Common.manager.controls.controlActions.rightAlterPower.IsPressed && buffer != SignalNames.AlterFireRightPower.ToString() && !view.ship.blockAttackController)
                        {
                            if (view.isSwitchPower && !Common.TutorialManager.tutorialPanelView.blockAlterSecondGun)
                            {
                                view.signals[SignalNames.AlterFireRightPower.ToString()].Dispatch();
                            }
                            else if (!view.isSwitchPower && !Common.TutorialManager.tutorialPanelView.blockAlterFirstGun)
                            {
                                view.signals[SignalNames.AlterFireLeftPower.ToString()].Dispatch();
                            }
                        }
                    }
                    else
                    {
                        // Outside the tutorial no gun can be blocked, so each held key that passes
                        // its check yields a signal.
                        if (Common.manager.controls.controlActions.leftPower.IsPressed && !view.ship.blockAttackController)
                        {
                            if (view.isSwitchPower)
                            {
                                buffer = SignalNames.MainFireLeftPower.ToString();
                            }
                            else
                            {
                                buffer = SignalNames.MainFireRightPower.ToString();
                            }
                            view.signals[buffer].Dispatch();
                        }
                        else if (Common.manager.controls.controlActions.rightPower.IsPressed && !view.ship.blockAttackController)
                        {
                            if (view.isSwitchPower)
                            {
                                buffer = SignalNames.AlterFireLeftPower.ToString();
                            }
                            else
                            {
                                buffer = SignalNames.AlterFireRightPower.ToString();
                            }
                            view.signals[buffer].Dispatch();
                        }

                        if (Common.manager.controls.controlActions.leftMainPower.IsPressed && buffer != SignalNames.MainFireLeftPower.ToString() && !view.ship.blockAttackController)
                        {
                            if (view.isSwitchPower)
                            {
                                view.signals[SignalNames.MainFireLeftPower.ToString()].Dispatch();
                            }
                            else
                            {
                                view.signals[SignalNames.MainFireRightPower.ToString()].Dispatch();
                            }
                        }
                        else if (Common.manager.controls.controlActions.rightMainPower.IsPressed && buffer != SignalNames.MainFireRightPower.ToString() && !view.ship.blockAttackController)
                        {
                            if (view.isSwitchPower)
                            {
                                view.signals[SignalNames.MainFireRightPower.ToString()].Dispatch();
                            }
                            else
                            {
                                view.signals[SignalNames.MainFireLeftPower.ToString()].Dispatch();
                            }
                        }
                        else if (Common.manager.controls.controlActions.leftAlterPower.IsPressed && buffer != SignalNames.AlterFireLeftPower.ToString() && !view.ship.blockAttackController)
                        {
                            if (view.isSwitchPower)
                            {
                                view.signals[SignalNames.AlterFireLeftPower.ToString()].Dispatch();
                            }
                            else
                            {
                                view.signals[SignalNames.AlterFireRightPower.ToString()].Dispatch();
                            }
                        }
                        else if (Common.manager.controls.controlActions.rightAlterPower.IsPressed && buffer != SignalNames.AlterFireRightPower.ToString() && !view.ship.blockAttackController)
                        {
                            if (view.isSwitchPower)
                            {
                                view.signals[SignalNames.AlterFireRightPower.ToString()].Dispatch();
                            }
                            else
                            {
                                view.signals[SignalNames.AlterFireLeftPower.ToString()].Dispatch();
                            }
                        }
                    }
                    
                    // Soul fire and the second spell are checked independently of the fire
                    // branches and of each other, so both can fire in the same tick.
                    if (Common.manager.controls.controlActions.soulFire.IsPressed && !view.ship.blockAttackController)
                    {
                        view.signals[SignalNames.SoulFire.ToString()].Dispatch();
                    }

                    if (Common.manager.controls.controlActions.secondSpellFire.IsPressed && !view.ship.blockAttackController)
                    {
                        view.signals[SignalNames.SecondSoulFire.ToString()].Dispatch();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Builds view.signals, the name-to-signal table that OnHotKey dispatches from.
    /// </summary>
    public void HotKeys()
    {
        List<Signal> sigs = new List<Signal>();
        sigs.Add(Combat.Pause);
        sigs.Add(Combat.LeftMovingSignal);
        sigs.Add(Combat.RightMovingSignal);
        sigs.Add(Combat.MainFireLeftPower);
        sigs.Add(Combat.MainFireRightPower);
        sigs.Add(Combat.AlterFireLeftPower);
        sigs.Add(Combat.AlterFireRightPower);
        sigs.Add(Combat.ChangeFireMode);
        sigs.Add(Combat.SoulFire);
        sigs.Add(Combat.SecondSoulFire);
        sigs.Add(Combat.TripleSpeed);

        // The first group is keyed by each signal's full type name.
        foreach (Signal sig in sigs)
        {
            view.signals.Add(sig.GetType().Name, sig);
        }
        // GameObject.Find only returns active objects, so PauseCanvas must be active when this
        // runs, or later uses of pauseCanvas hit null.
        pauseCanvas = GameObject.Find("PauseCanvas");
        // Every dispatch of the Pause entry runs PauseChooser.
        view.signals[SignalNames.Pause.ToString()].AddListener(PauseChooser);
        sigs = new List<Signal>();
        sigs.Add(Combat.SpaceKeySignal);
        sigs.Add(Combat.FKeySignal);
        sigs.Add(Common.EscapeKeySignal);
        sigs.Add(Combat.LeftControlKeySignal);
        // The second group is keyed by the part of the type name before Key. For example, a type
        // named SpaceKeySignal splits into Space and Signal, so it is stored under Space.
        string[] separator = { "Key" };
        foreach (Signal sig in sigs)
        {
            string[] tokens = sig.GetType().Name.Split(separator, StringSplitOptions.RemoveEmptyEntries);
            view.signals.Add(tokens[0], sig);
        }
    }

    IEnumerator CrutchForPause(Signal sig)
    {
        yield return null;
        Signal pause = view.signals[SignalNames.Pause.ToString()];
        // From here on, each space dispatch flips isPause and dispatches Pause; the toggle
        // listener is added ahead of the Pause listener.
        sig.AddListener(() =>
        {
            isPause = !isPause;
        });
        sig.AddListener(pause.Dispatch);
        // Child 0 of PauseCanvas is shown and child 1 hidden for the opening pause.
        GameObject hintObject = pauseCanvas.transform.GetChild(0).gameObject;
        hintObject.SetActive(true);
        GameObject pauseText = pauseCanvas.transform.GetChild(1).gameObject;
        pauseText.SetActive(false);
        // Fires once now: isPause becomes true and Pause is dispatched. The canvas toggle is added
        // only after this, so this first dispatch leaves the canvas visibility unchanged.
        sig.Dispatch();
        sig.AddListener(()=>
        {
            pauseCanvas.gameObject.SetActive(!pauseCanvas.gameObject.activeSelf);
        });
        // The arguments land crosswise: the method's hintObject receives child 1 and its pauseText
        // receives child 0. Once the pause ends, child 1 is shown and child 0 hidden.
        StartCoroutine(WaitForEnableHints(pauseText, hintObject));
        // Unlocks gameplay input in OnHotKey.
        combatStartPause = true;
    }

    IEnumerator WaitForEnableHints(GameObject hintObject, GameObject pauseText)
    {
        // Resumes only when isPause turns false, which happens on a later space dispatch.
        yield return new WaitWhile(() => isPause);
        hintObject.SetActive(true);
        pauseText.SetActive(false);
    }

    void PauseChooser()
    {
        // Net result: with the escape menu loaded, PauseSignal gets true; outside it, true while
        // paused and false otherwise. The unpaused case outside the menu matches both blocks, so
        // false is dispatched twice.
        if (!isEscMenu && isPause)
        {
            Combat.PauseSignal.Dispatch(true);
        }
        else if(!isEscMenu && !isPause)
        {
            Combat.PauseSignal.Dispatch(false);
        }

        if (isEscMenu)
        {
            Combat.PauseSignal.Dispatch(true);
        }
        else if (!isEscMenu && !isPause)
        {
            Combat.PauseSignal.Dispatch(false);
        }
    }

}
