/*
 * Holds the ship constructor screen's UI references and the signals it raises, and finds equipment
 * buttons by name. It reaches shared state through Constructor.Manager for the equipment lists and
 * the start button, and through the save manager to see whether a ship slot exists. GetButton
 * searches the list that matches the requested UIGroups value and returns the first button whose
 * GameObject name matches. CheckStartButton turns the start combat button on or off from the saved
 * slot state. StatIcon pairs a sprite with a Stats value for the icons list.
 */
using strange.extensions.signal.impl;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Unity adds a ConstructorManagerMediator to the same GameObject if one is missing, so this view
/// never exists without it.
/// </summary>
[RequireComponent(typeof(ConstructorManagerMediator))]
public class ConstructorManagerView : MonoBehaviour
{
    /// <summary>
    /// Raised only by AddButtonVideoPlayAfterClick with the button passed to it; this class does
    /// not subscribe to it.
    /// </summary>
    public Signal<AlternativeButton> addButtonVideoPlayAfterClickSignal = new Signal<AlternativeButton>();

    public Signal<AlternativeButton, bool> OnSelectButtonSignal = new Signal<AlternativeButton, bool>();

    public DragAndDropCell gunCell;
    public DragAndDropCell shieldCell;
    public DragAndDropCell tacticCell;
    public DragAndDropCell spellCell;
    public DragAndDropCell universalCell;

    /// <summary>
    /// Separate from the five named cells above, so it can hold any set of cells, with or without
    /// those.
    /// </summary>
    public List<DragAndDropCell> cells = new List<DragAndDropCell>();

    [Space]
    public Image primaryIcon;
    public Text primaryText;
    public Text primaryCountText;
    public GameObject primaryDescriptionName;
    public GameObject alternativeDescriptionName;
    public Image alternativeIcon;
    public Text alternativeCountText;

    public ScrollRect scrollViewDescription;
    public Text description;
    public Text header;

    [Space(20)]
    public List<StatIcon> icons;

    public GameObject fighterAura;

    public Signal DeactivateCellsSignal = new Signal();
    public Signal<GameObject> DescriptionButtonSignal = new Signal<GameObject>();
    public Signal<AlternativeButton> DeactivateButtonSignal = new Signal<AlternativeButton>();

    /// <summary>
    /// Only forwards the button to addButtonVideoPlayAfterClickSignal; whatever happens after the
    /// click is up to its listeners.
    /// </summary>
    public void AddButtonVideoPlayAfterClick(AlternativeButton button)
    {
        addButtonVideoPlayAfterClickSignal.Dispatch(button);
    }

    /// <summary>
    /// Reads the slot for GameManager.instance.CurrentType on each call, so call it again after the
    /// save changes. An existing slot activates the start combat button, and a missing one
    /// deactivates it.
    /// </summary>
    public void CheckStartButton()
    {
        if (Common.manager.SaveManager.IsShipSlotExist(GameManager.instance.CurrentType))
        {
            Constructor.Manager.StartCombatBtn.GetComponent<StartCombatButtonActivator>().Activate();
        }
        else
        {
            Constructor.Manager.StartCombatBtn.GetComponent<StartCombatButtonActivator>().Deactivate();
        }
    }

    /// <summary>
    /// Linear search by GameObject name within one group's list, returning the first match. For
    /// example, GetButton("X", UIGroups.Shield) scans only shields.AllDominions. A name found in a
    /// different group is not matched, and no match returns null.
    /// </summary>
    public AlternativeButton GetButton(string name, UIGroups group)
    {
        switch (group)
        {
            case UIGroups.Fighter:
                foreach (var parameter in Constructor.Manager.fighters.AllThrones)
                {
                    if (parameter.button.name == name)
                    {
                        return parameter.button;
                    }
                }
                break;
            case UIGroups.Shield:
                foreach (var parameter in Constructor.Manager.shields.AllDominions)
                {
                    if (parameter.button.name == name)
                    {
                        return parameter.button;
                    }
                }
                break;
            // Guns are looked up only in firstGun and through the alterButton field, not button as
            // in the other groups.
            case UIGroups.Gun:
                foreach (var parameter in Constructor.Manager.firstGun.AllPowers)
                {
                    if (parameter.alterButton.name == name)
                    {
                        return parameter.alterButton;
                    }
                }
                break;
            case UIGroups.Spell:
                foreach (var parameter in Constructor.Manager.spells.AllSouls)
                {
                    if (parameter.button.name == name)
                    {
                        return parameter.button;
                    }
                }
                break;
            case UIGroups.Tactic:
                foreach (var parameter in Constructor.Manager.tactics.AllActs)
                {
                    if (parameter.button.name == name)
                    {
                        return parameter.button;
                    }
                }
                break;
            // Any group without a case here gives null at once.
            default:
                return null;
        }
        return null;
    }
}

/// <summary>
/// Serializable, so icons can be filled in the Inspector.
/// </summary>
[System.Serializable]
public class StatIcon
{
    public Sprite icon;
    public Stats parameter;
}
