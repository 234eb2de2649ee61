/*
 * Drives one row of a key rebinding menu for a single InControl PlayerAction, which it finds from
 * the GameObject's name. The row shows up to two keyboard or mouse bindings and one device binding
 * on three buttons. A click starts the Scan coroutine, which listens for a replacement binding.
 * BreakCoroutine handles the binding that is found, swapping it when another action already owns
 * it. The static isScan flag is shared by all rows, so only one scan runs at a time, and the
 * static updateAllKeys callback relabels every row after a scan ends.
 */
using System;
using System.Collections;
using System.Linq;
using InControl;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Settings;

public class ChangeControlKey : MonoBehaviour
{
    private const int GamepadKeys = 20;

    private const int mouseButtons = 7;
    /// <summary>
    /// Slots 0 and 1 hold the main and alternative keyboard or mouse binding, and slot 2 holds the
    /// device binding; SetKeyNames fills them, and the click handlers read the slot when clicked.
    /// </summary>
    private readonly BindingSource[] keys = new BindingSource[3];

    private ControlActions actions;

    public LocaledText AlternativeKey;
    public Button AlternativeKeyButton;

    [Space]
    public GameObject border;
    [Space]
    public Toggle CombatSwich;

    private PlayerAction controlKey;

    private BindingSource currentSource;
    /// <summary>
    /// Static, so a new scan in any row ends a scan that is running in another row.
    /// </summary>
    private static bool isScan;
    public LocaledText GamePadKey;
    public Button GamePadKeyButton;
    public Toggle GamepadSwitch;
    public LocaledText header;

    [Space]
    public bool isCombat;

    [Space]
    public Toggle KeyboardSwitch;

    private KeyCode keyLastFrame;
    
    [Space]
    public LocaledText MainKey;

    [Space]
    public Button MainKeyButton;
    public Toggle OtherSwitch;

    /// <summary>
    /// Each row adds SetKeyNames in Start and removes it in OnDestroy.
    /// </summary>
    public static Action updateAllKeys;

    private void Start()
    {
        actions = Controls.Instance.controlActions;
        var name = base.name;
        // Lowers the first letter to match the action name, so an object named "Fire" looks up
        // "fire"; an empty name throws here, and First throws if no action matches.
        name = char.ToLower(name[0]) + name.Substring(1);
        controlKey = Enumerable.First(actions.Actions, (PlayerAction act) => act.Name == name);
        header.text = name;

        SetKeyNames();
        MainKeyButton.onClick.AddListener(delegate { StartCoroutine(Scan(controlKey, keys[0], false, MainKeyButton)); });
        AlternativeKeyButton.onClick.AddListener(delegate { StartCoroutine(Scan(controlKey, keys[1], false, AlternativeKeyButton)); });
        GamePadKeyButton.onClick.AddListener(delegate { StartCoroutine(Scan(controlKey, keys[2], true, GamePadKeyButton)); });
        KeyboardSwitch.onValueChanged.AddListener(delegate (bool val)
        {
            ChangeVisibility(val);
        });
        CombatSwich.onValueChanged.AddListener(delegate (bool val)
        {
            // With the toggle on, only rows marked isCombat are shown; with it off, only the other
            // rows are shown.
            if (val)
            {
                gameObject.SetActive(isCombat);
            }
            else
            {
                gameObject.SetActive(!isCombat);
            }
        });
        // Starts in keyboard mode, with the row visible only if it is a combat row.
        ChangeVisibility(true);
        gameObject.SetActive(isCombat);
        updateAllKeys += SetKeyNames;
    }

    private void SetKeyNames()
    {
        var i = 0;
        var isSet = false;
        // Device and unknown-device sources fill the gamepad slot, and all other sources fill main
        // and then alternative. For bindings [A, pad X, B, C], Main shows A, Gamepad shows X,
        // Alternative shows B, and C is ignored.
        foreach (var bindingSource in controlKey.Bindings)
        {
            if (bindingSource.BindingSourceType == BindingSourceType.DeviceBindingSource
                || bindingSource.BindingSourceType == BindingSourceType.UnknownDeviceBindingSource)
                StartSetGamePad(ref isSet, bindingSource);
            else
                StartSetKey(ref i, bindingSource);
        }

        if (i == 0)
        {
            MainKey.text = "";
            // Moves i up so the next check also clears the alternative label when no keyboard
            // binding exists.
            i++;
        }

        if (i == 1)
            AlternativeKey.text = "";

        if (!isSet)
            GamePadKey.text = "";
    }

    private IEnumerator Scan(PlayerAction action, BindingSource source, bool isGamepad, Button button)
    {
        // Clears the shared flag and waits one frame, so a scan running in another row can end its
        // wait before this one sets the flag again.
        if (isScan)
        {
            isScan = false;
            yield return null;
        }

        isScan = true;
        var _border = Instantiate(border, button.transform);
        // A gamepad scan accepts only controllers and non-standard controls; a keyboard scan
        // accepts keys, modifiers, mouse buttons and the wheel.
        actions.ListenOptions.IncludeControllers = isGamepad;
        actions.ListenOptions.IncludeModifiersAsFirstClassKeys = !isGamepad;
        actions.ListenOptions.IncludeMouseButtons = !isGamepad;
        actions.ListenOptions.IncludeMouseScrollWheel = !isGamepad;
        actions.ListenOptions.IncludeNonStandardControls = isGamepad;
        actions.ListenOptions.IncludeKeys = !isGamepad;
        actions.ListenOptions.OnBindingFound += BreakCoroutine;
        // Listens for a binding that replaces the slot's source; currentSource lets BreakCoroutine
        // know which binding is being replaced.
        action.ListenForBindingReplacing(source);
        currentSource = source;
        button.enabled = false;
        // The button stays disabled until BreakCoroutine or a newer scan clears isScan.
        yield return new WaitWhile(() => isScan);
        button.enabled = true;
        currentSource = null;
        actions.ListenOptions.OnBindingFound -= BreakCoroutine;
        action.StopListeningForBinding();
        // The current row subscribed in Start, so the delegate is not empty here.
        updateAllKeys();
        Destroy(_border);
    }

    private bool BreakCoroutine(PlayerAction act, BindingSource source)
    {
        // Clearing the flag ends the wait in Scan, whatever this method returns.
        isScan = false;
        // Looks through all actions for one that already has the new source.
        var action = Enumerable.FirstOrDefault(actions.Actions, (PlayerAction ac) => ac.Bindings.Contains(source));
        if (action != null)
        {
            if (currentSource == null)
            {
                // With no scan in progress, the source is taken off the action that holds it, and
                // true lets the listener go on.
                action.RemoveBinding(source);
                return true;
            }
            Debug.LogError("Changing bindongs");
            // When the source is already bound elsewhere, the two actions exchange bindings: the
            // other action gets the old source, and this action gets the new one.
            act.RemoveBinding(currentSource);
            action.ReplaceBinding(source, currentSource);
            act.ReplaceBinding(currentSource?.Clone(), source);
            act.StopListeningForBinding();
            // Returns false so the listener does not apply the binding again; the exchange above
            // takes its place.
            return false;
        }
        return true;
    }

    private void StartSetKey(ref int i, BindingSource source)
    {
        // Fills at most two slots; i goes back to the caller so it knows how many were set.
        if (i < 2)
        {
            if (i == 0)
            {
                MainKey.text = source.Name;
            }
            else
            {
                AlternativeKey.text = source.Name;
            }
            keys[i] = source;
            i++;
        }
    }

    private void StartSetGamePad(ref bool isSet, BindingSource source)
    {
        // Only the first device binding is shown.
        if (!isSet)
        {
            GamePadKey.text = source.Name;
            isSet = true;
            keys[2] = source;
        }
    }

    private object GetKeyboardEnum(out bool isMouse, string keyText)
    {
        if (keyText == "")
        {
            isMouse = false;
            return KeyCode.None;
        }

        object result;
        if (Enum.IsDefined(typeof(ShipControlSettings.MouseAxis), keyText))
        {
            result = (ShipControlSettings.MouseAxis)Enum.Parse(typeof(ShipControlSettings.MouseAxis), keyText);
            isMouse = true;
        }
        else
        {
            result = (KeyCode)Enum.Parse(typeof(KeyCode), keyText);
            isMouse = false;
        }
        return result;
    }

    private object GetGamePadEnum(out bool isAxis, string keyText)
    {
        if (keyText == "")
        {
            isAxis = false;
            return KeyCode.None;
        }

        object result;
        if (Enum.IsDefined(typeof(ShipControlSettings.GamepadAxis), keyText))
        {
            result = (ShipControlSettings.GamepadAxis)Enum.Parse(typeof(ShipControlSettings.GamepadAxis), keyText);
            isAxis = true;
        }
        else
        {
            result = (KeyCode)Enum.Parse(typeof(KeyCode), keyText);
            isAxis = false;
        }
        return result;
    }

    /// <summary>
    /// Keyboard mode shows the two key buttons and hides the gamepad button; gamepad mode does the
    /// reverse.
    /// </summary>
    public void ChangeVisibility(bool isKeyboard)
    {
        MainKeyButton.gameObject.SetActive(isKeyboard);
        AlternativeKeyButton.gameObject.SetActive(isKeyboard);
        GamePadKeyButton.gameObject.SetActive(!isKeyboard);
    }

    private void OnDestroy()
    {
        // Stops the static delegate from calling into a destroyed row.
        updateAllKeys -= SetKeyNames;
    }
}
