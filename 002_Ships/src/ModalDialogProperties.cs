/*
 * Holds a modal dialog's question, caption, icon and image, plus button labels mapped to actions
 * and to descriptions.
 */
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine;

public struct ModalDialogProperties
{
    public string question;
    public string caption;
    public Sprite icon;
    public Sprite image;
    /// <summary>
    /// These are reference fields, so copies of the struct share the same dictionaries.
    /// </summary>
    public Dictionary<string, UnityAction> buttonsHeaderAndAction;
    public Dictionary<string, string> buttonsDescriptions;
}
