/*
 * Turns held touch buttons into the same named hotkey signals the keyboard uses. Start wires the
 * weapon-switch and pause buttons. It then starts a coroutine on Common.mono, so the coroutine is
 * not tied to this object, and that coroutine checks the buttons every frame.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class TouchControllerMediator : MonoBehaviour
{
    private TouchControllerView _view;

    private void Start()
    {
        _view = GetComponent<TouchControllerView>();
        _view.changeWeaponBtn.clickSignal.AddListener(OnChangeWeapon);
        // The pause button fires the same "Space" signal as the keyboard.
        _view.pauseBtn.onClick.AddListener(() => { CombatPlayerHotKeyView.Signals["Space"].Dispatch(); });
        Common.mono.StartCoroutine(OnCheckController());
    }

    private IEnumerator OnCheckController()
    {
        while (true)
        {
            // Runs once per frame, so a held button fires its signal on every frame.
            yield return null;
            
            // Left wins if both movement buttons are held, and only one direction fires per frame.
            if (_view.leftMovementBtn.isButtonDown)
                CombatPlayerHotKeyView.Signals["LeftMovingSignal"].Dispatch();
            else if (_view.rightMovementBtn.isButtonDown)
                CombatPlayerHotKeyView.Signals["RightMovingSignal"].Dispatch();
            
            // Main fire takes priority over alternate fire. The spell check below is separate, so
            // a spell can fire in the same frame.
            if (_view.mainShootBtn.isButtonDown)
            {
                // With IsSwitchPower true the left-power signals and SoulFire fire; with it false,
                // the right-power signals and SecondSoulFire fire.
                if (CombatPlayerHotKeyView.IsSwitchPower)
                    CombatPlayerHotKeyView.Signals["MainFireLeftPower"].Dispatch();
                else
                    CombatPlayerHotKeyView.Signals["MainFireRightPower"].Dispatch();
            }
            else if (_view.alterShootBtn.isButtonDown)
            {
                if (CombatPlayerHotKeyView.IsSwitchPower)
                    CombatPlayerHotKeyView.Signals["AlterFireLeftPower"].Dispatch();
                else
                    CombatPlayerHotKeyView.Signals["AlterFireRightPower"].Dispatch();
            }

            if (_view.spellBtn.isButtonDown)
            {
                if (CombatPlayerHotKeyView.IsSwitchPower)
                    CombatPlayerHotKeyView.Signals["SoulFire"].Dispatch();
                else
                    CombatPlayerHotKeyView.Signals["SecondSoulFire"].Dispatch();
            }
        }
    }

    private void OnChangeWeapon()
    {
        // Each tap flips the shared IsSwitchPower flag, which the firing checks read.
        CombatPlayerHotKeyView.IsSwitchPower = !CombatPlayerHotKeyView.IsSwitchPower;
    }
}
