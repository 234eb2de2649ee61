/*
 * Lets the player reset key bindings to an encoded default layout, and saves the current bindings
 * to the settings save when this object is destroyed. The live bindings sit in the shared control
 * actions; both paths load the settings record, replace its controlSave field and write it back
 * under the "settings" key. Resetting also reloads the live bindings and refreshes every key
 * display, so what is saved, used and shown matches.
 */
using UnityEngine;
using UnityEngine.UI;

public class ControKeySetterController : MonoBehaviour
{
    /// <summary>
    /// Serialized binding layout in the same format that controlActions.Save produces and
    /// controlActions.Load reads; it is stored and loaded as is.
    /// </summary>
    private const string DefaultControls = "QklORAIAEAAAAA5yaWdodE1haW5Qb3dlcgIAAAACAAAAAQAAAC8AAAAAAAAAAAAAAAAAAAAAAAAAAQAAABYAAAAPcmlnaHRBbHRlclBvd2VyAgAAAAIAAAABAAAARgAAAAAAAAAAAAAAAAAAAAAAAAABAAAAFAAAAApyaWdodFBvd2VyAQAAAAMAAAACAAAADWxlZnRNYWluUG93ZXICAAAAAgAAAAEAAAAtAAAAAAAAAAAAAAAAAAAAAAAAAAEAAAAVAAAADmxlZnRBbHRlclBvd2VyAgAAAAIAAAABAAAALgAAAAAAAAAAAAAAAAAAAAAAAAABAAAADAAAAAlsZWZ0UG93ZXICAAAAAwAAAAEAAAABAAAACwAAABFzd2l0Y2hQb3dlclRvTWFpbgIAAAADAAAACAAAAAMAAAAJAAAAEnN3aXRjaFBvd2VyVG9BbHRlcgEAAAACAAAAAQAAACkAAAAAAAAAAAAAAAAAAAAAAAAACm1vdmluZ0xlZnQDAAAAAgAAAAEAAAAkAAAAAAAAAAAAAAAAAAAAAAAAAAIAAAABAAAAUwAAAAAAAAAAAAAAAAAAAAAAAAABAAAADQAAAAttb3ZpbmdSaWdodAMAAAACAAAAAQAAACcAAAAAAAAAAAAAAAAAAAAAAAAAAgAAAAEAAABUAAAAAAAAAAAAAAAAAAAAAAAAAAEAAAAOAAAACHNvdWxGaXJlAgAAAAEAAAARAAAAAgAAAAEAAAAoAAAAAAAAAAAAAAAAAAAAAAAAAA9zZWNvbmRTcGVsbEZpcmUCAAAAAQAAABIAAAACAAAAAQAAADQAAAAAAAAAAAAAAAAAAAAAAAAACXN3aXRjaEdVSQIAAAABAAAAEAAAAAIAAAABAAAANQAAAAAAAAAAAAAAAAAAAAAAAAALc3dpdGNoUGF1c2UCAAAAAQAAAGQAAAACAAAAAQAAAEwAAAAAAAAAAAAAAAAAAAAAAAAABnNsb3dNbwIAAAABAAAADwAAAAIAAAABAAAACAAAAAAAAAAAAAAAAAAAAAAAAAAEbWVudQIAAAABAAAAZQAAAAIAAAABAAAADQAAAAAAAAAAAAAAAAAAAAAAAAA=";

    public Toggle Combat; 
    private bool isKeyboard = true;
    private bool isCombat = false;

    [Space]
    public Toggle Other;

    [Space] 
    public Button Reset;

    private void OnDestroy()
    {
        // Settings are read fresh and only controlSave is replaced, so other saved settings are
        // kept when the bindings are written.
        var settings = Common.manager.SaveManager.LoadSettings();
        settings.controlSave = Common.manager.controls.controlActions.Save();
        Common.manager.SaveManager.Save(settings, SaveManager.CloudFileName, "settings");
    }

    /// <summary>
    /// The argument picks which flag flips rather than giving its new value: true flips isCombat
    /// and false flips isKeyboard.
    /// </summary>
    private void SetCurrentChoises(bool isChangeGroup)
    {
        if (isChangeGroup)
        {
            isCombat = !isCombat;
        }
        else
        {
            isKeyboard = !isKeyboard;
        }
    }
    void Start()
    {
        // The toggle's new value is passed as the group selector, so switching Combat on flips
        // isCombat and switching it off flips isKeyboard.
        Combat.onValueChanged.AddListener((val) => SetCurrentChoises(val));
        
        Reset.onClick.AddListener(_Reset);

        // Flips isCombat from its initial false to true.
        SetCurrentChoises(true);
    }

    void _Reset()
    {
        // The defaults are saved first, then loaded into the live actions, then the key labels are
        // redrawn; the labels would keep showing the old keys if updateAllKeys came before Load.
        var settings = Common.manager.SaveManager.LoadSettings();
        settings.controlSave = DefaultControls;
        Common.manager.SaveManager.Save(settings, SaveManager.CloudFileName, "settings");
        Common.manager.controls.controlActions.Load(DefaultControls);
        ChangeControlKey.updateAllKeys();
    }
}
