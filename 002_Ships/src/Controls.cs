/*
 * Holds the single Controls component that owns the game's input action set and loads its bindings
 * from saved settings. Awake keeps the first instance, creates the ControlActions and calls Bind,
 * which uses the saved binding string or falls back to the built-in default. Each frame Update
 * puts UI focus back on the event system's first selected object when nothing is selected and such
 * an object exists, so keyboard and pad navigation keeps a target.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using InControl;
using Settings;
using UnityEngine;
using UnityEngine.EventSystems;

public class Controls : MonoBehaviour
{
    /// <summary>
    /// Serialized binding set handed to ControlActions.Load when no usable saved string exists.
    /// </summary>
    public const string defaultString =
        "QklORAIAEAAAAA5yaWdodE1haW5Qb3dlcgIAAAACAAAAAQAAAC8AAAAAAAAAAAAAAAAAAAAAAAAAAQAAABYAAAAPcmlnaHRBbHRlclBvd2VyAgAAAAIAAAABAAAARgAAAAAAAAAAAAAAAAAAAAAAAAABAAAAFAAAAApyaWdodFBvd2VyAQAAAAMAAAACAAAADWxlZnRNYWluUG93ZXICAAAAAgAAAAEAAAAtAAAAAAAAAAAAAAAAAAAAAAAAAAEAAAAVAAAADmxlZnRBbHRlclBvd2VyAgAAAAIAAAABAAAALgAAAAAAAAAAAAAAAAAAAAAAAAABAAAADAAAAAlsZWZ0UG93ZXICAAAAAwAAAAEAAAABAAAACwAAABFzd2l0Y2hQb3dlclRvTWFpbgIAAAADAAAACAAAAAMAAAAJAAAAEnN3aXRjaFBvd2VyVG9BbHRlcgEAAAACAAAAAQAAACkAAAAAAAAAAAAAAAAAAAAAAAAACm1vdmluZ0xlZnQDAAAAAgAAAAEAAAAkAAAAAAAAAAAAAAAAAAAAAAAAAAIAAAABAAAAUwAAAAAAAAAAAAAAAAAAAAAAAAABAAAADQAAAAttb3ZpbmdSaWdodAMAAAACAAAAAQAAACcAAAAAAAAAAAAAAAAAAAAAAAAAAgAAAAEAAABUAAAAAAAAAAAAAAAAAAAAAAAAAAEAAAAOAAAACHNvdWxGaXJlAgAAAAEAAAARAAAAAgAAAAEAAAAoAAAAAAAAAAAAAAAAAAAAAAAAAA9zZWNvbmRTcGVsbEZpcmUCAAAAAQAAABIAAAACAAAAAQAAADQAAAAAAAAAAAAAAAAAAAAAAAAACXN3aXRjaEdVSQIAAAABAAAAEAAAAAIAAAABAAAANQAAAAAAAAAAAAAAAAAAAAAAAAALc3dpdGNoUGF1c2UCAAAAAQAAAGQAAAACAAAAAQAAAEwAAAAAAAAAAAAAAAAAAAAAAAAABnNsb3dNbwIAAAABAAAADwAAAAIAAAABAAAACAAAAAAAAAAAAAAAAAAAAAAAAAAEbWVudQIAAAABAAAAZQAAAAIAAAABAAAADQAAAAAAAAAAAAAAAAAAAAAAAAA=";

    /// <summary>
    /// Bind treats a save holding exactly this string like a missing save, so it still gets
    /// defaultString.
    /// </summary>
    public const string emptyString =
        "QklORAIAEgAAAA5yaWdodE1haW5Qb3dlcgAAAAAPcmlnaHRBbHRlclBvd2VyAAAAAApyaWdodFBvd2VyAAAAAA1sZWZ0TWFpblBvd2VyAAAAAA5sZWZ0QWx0ZXJQb3dlcgAAAAAJbGVmdFBvd2VyAAAAABFzd2l0Y2hQb3dlclRvTWFpbgAAAAASc3dpdGNoUG93ZXJUb0FsdGVyAAAAAAptb3ZpbmdMZWZ0AAAAAAttb3ZpbmdSaWdodAAAAAAOc3BlY2lhbE1vdmluZzEAAAAADnNwZWNpYWxNb3ZpbmcyAAAAAAhzb3VsRmlyZQAAAAAPc2Vjb25kU3BlbGxGaXJlAAAAAAlzd2l0Y2hHVUkAAAAAC3N3aXRjaFBhdXNlAAAAAAZzbG93TW8AAAAABG1lbnUAAAAA";

    public static Controls Instance;

    public ControlActions controlActions;
    /// <summary>
    /// Last binding string read from the save; stays null when LoadSettings returns null, which
    /// sends Bind to the default.
    /// </summary>
    private string currentString;

    public ShipControlSettings settings;

    protected void Awake()
    {
        // A duplicate destroys its own game object before touching Instance, so the first instance
        // and its ControlActions stay in use.
        if (Instance != null)
        {
            Destroy(gameObject);
            return;
        }

        Instance = this;

        controlActions = new ControlActions();

        settings = ShipControlSettings.Instance;

        Bind();
    }

    private void Update()
    {
        if (EventSystem.current.currentSelectedGameObject == null)
            if (EventSystem.current.firstSelectedGameObject != null)
                EventSystem.current.SetSelectedGameObject(EventSystem.current.firstSelectedGameObject);
    }

    protected void OnDestroy()
    {
        // controlActions is created only after the singleton check, so a duplicate that destroyed
        // itself reaches here with a null field.
        if (controlActions != null) controlActions.Destroy();
    }

    /// <summary>
    /// Polls once per real-time second, unaffected by timeScale, until the save manager exists;
    /// each retry starts a fresh coroutine rather than looping.
    /// </summary>
    private IEnumerator PostBind()
    {
        yield return new WaitForSecondsRealtime(1f);
        if (Common.manager.SaveManager == null)
            StartCoroutine(PostBind());
        else
            Bind();
    }

    private void Bind()
    {
        var save = Common.manager.SaveManager.LoadSettings();
        if (save != null)
            currentString = save.controlSave;

        if (currentString != string.Empty && currentString != null && currentString != emptyString)
            controlActions.Load(currentString);
        else
            controlActions.Load(defaultString);
    }

    /// <summary>
    /// Files a binding source by name: a Key name goes to keys, else an InputControlType name goes
    /// to device, else the name is parsed as Mouse, where Enum.Parse throws ArgumentException for a
    /// name outside that enum.
    /// </summary>
    private void ChangeBindings(BindingSource source, ShipControlSettings.ControlKey save)
    {
        if (Enum.IsDefined(typeof(Key), source.Name))
        {
            var key = (Key)Enum.Parse(typeof(Key), source.Name);
            save.keys.Add(key);
            return;
        }

        if (Enum.IsDefined(typeof(InputControlType), source.Name))
        {
            var InputControlerType = (InputControlType)Enum.Parse(typeof(InputControlType), source.Name);
            save.device.Add(InputControlerType);
            return;
        }

        var mouse = (Mouse)Enum.Parse(typeof(Mouse), source.Name);
        save.mouse.Add(mouse);
    }
}
