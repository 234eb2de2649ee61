/*
 * A pooled dialog with an optional question, icon, caption and image, plus up to two buttons.
 * Horizontal and vertical panels each keep a static current instance. A newly awakened panel takes
 * over its slot and remembers the panel it replaced; destroying the current panel hands the slot
 * back. Any button click hides the panel before the button's own action runs.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class ModalPanel : PoolObject
{
    public Image icon;
    public LocaledText questionText;
    public LocaledText captionText;               // Any caption.
    public Image image;                                         // Any image.
    public Button button1;                                      // 1 button.
    public Button button2;                                      // 2 button.
    public AudioClip openSound; 


    /// <summary>
    /// The current panel for each layout. Awake sets it, and OnDestroy restores the previous panel.
    /// </summary>
    public static ModalPanel horInstance { get; private set; }
    public static ModalPanel vertInstance { get; private set; }
    public bool isHor;
    /// <summary>
    /// The panel that held this slot before this one did.
    /// </summary>
    private ModalPanel lastPanel;

    protected void Awake()
    {
        if (isHor)
        {
            lastPanel = horInstance;
            horInstance = this;
        }
        else
        {
            lastPanel = vertInstance;
            vertInstance = this;
        }
        // Moving to the end of the parent's children makes the panel draw over its siblings; it
        // then stays hidden until StartModalPanel shows it.
        gameObject.transform.SetAsLastSibling();
        gameObject.SetActive(false);
    }

    protected void OnEnable()
    {
        // Runs on every activation, so the open sound plays each time the panel is shown.
        Common.manager.musicManager.effectSource.PlayOneShot(openSound);
    }

    /// <summary>
    /// Fills the panel from the given properties; a null question shows empty text, and a missing
    /// icon, caption or image hides that element. The buttons come from the button map.
    /// </summary>
    public void StartModalPanel(ModalDialogProperties props)
    {
        gameObject.SetActive(true);
        if (props.question != null)
        {
            questionText.text = props.question;
        }
        else
        {
            questionText.text = "";
        }


        // Stays true only when neither an icon nor a caption is given, and in that case the icon's
        // parent is hidden too.
        bool isIconOrCaptionAndBiggerIcon = true;

        if (props.icon)
        {
            icon.sprite = props.icon;
            icon.gameObject.SetActive(true);
            isIconOrCaptionAndBiggerIcon = false;
        }
        else
        {
            icon.gameObject.SetActive(false);
        }

        if (props.caption != null)
        {
            captionText.text = props.caption;
            captionText.gameObject.SetActive(true);
            isIconOrCaptionAndBiggerIcon = false;
        }
        else
        {
            captionText.gameObject.SetActive(false);
        }

        icon.transform.parent.gameObject.SetActive(!isIconOrCaptionAndBiggerIcon);

        if (props.image)
        {
            image.sprite = props.image;
            image.gameObject.SetActive(true);
        }
        else
        {
            image.gameObject.SetActive(false);
        }

        // The map's first two entries go to button1 and button2 in order; a button left without an
        // entry is hidden.
        Button[] buttons = { button1, button2 };
        int index = 0;
        foreach (KeyValuePair<string, UnityAction> elem in props.buttonsHeaderAndAction)
        {
            if (index < buttons.Length)
                AddButton(buttons[index++], elem.Value, elem.Key);
        }
        for (; index < buttons.Length; index++)
            AddButton(buttons[index], null, null);
    }

    private void AddButton(Button button, UnityAction action, string header)
    {
        if (action != null)
        {
            // Old listeners are removed so a reused button drops earlier actions. CloseDialog is
            // added first, so the panel is already hidden when the action runs.
            button.onClick.RemoveAllListeners();
            button.onClick.AddListener(CloseDialog);
            button.onClick.AddListener(action);
            button.GetComponentInChildren<Text>().text = header;
            button.gameObject.SetActive(true);
        }
        else
        {
            button.gameObject.SetActive(false);
        }
    }

    private void CloseDialog()
    {
        gameObject.SetActive(false);
    }

    protected void OnDestroy()
    {
        // Only the panel currently in a slot restores its predecessor. Destroying an older panel
        // leaves the slot unchanged.
        if (horInstance == this)
        {
            horInstance = lastPanel;
        }
        else
        {
            if (vertInstance == this)
                vertInstance = lastPanel;
        }
    }
}
