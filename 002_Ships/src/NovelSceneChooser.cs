/*
 * A room button in the novel hub. SetAvalaible sets its state: when available it shows the
 * not-chosen look, when unavailable it shows only the notAvalaible object, and it stores an
 * optional header and click action. Start attaches an EventTrigger whose enter, exit and click
 * entries call the private handlers. Hover switches between the chosen and not-chosen objects.
 * Click runs the stored action and then writes indexRoom into the current combat data. Every
 * handler does nothing while the room is unavailable.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class NovelSceneChooser : MonoBehaviour
{
    private Action actionOnChoose;
    [SerializeField] private GameObject choosen;
    private bool isAvalaible;
    [SerializeField] private int indexRoom;
    [SerializeField] private GameObject notAvalaible;
    [SerializeField] private GameObject notChoosen;

    public void SetChoosen(bool isChoosen)
    {
        choosen.SetActive(isChoosen);
        notChoosen.SetActive(!isChoosen);
    }

    public void SetAvalaible(bool isAvalaible, string additionalRoomHeader = "", Action actionOnChoose = null)
    {
        this.isAvalaible = isAvalaible;
        // Each call clears the hover highlight, whichever state is being set.
        choosen.SetActive(false);
        notChoosen.SetActive(isAvalaible);
        // The default empty header leaves the existing label text unchanged.
        if (additionalRoomHeader != string.Empty)
            notChoosen.GetComponentInChildren<Text>().text = additionalRoomHeader;

        notAvalaible.SetActive(!isAvalaible);
        this.actionOnChoose = actionOnChoose;
    }

    private void OnPointerEnter()
    {
        if (isAvalaible)
        {
            SetChoosen(true);
        }
    }

    private void OnPoinerExit()
    {
        if (isAvalaible)
        {
            SetChoosen(false);
        }
    }

    private void OnPointerClick()
    {
        if (isAvalaible)
        {
            // The action runs before indexSettings is written. The action that RoomsController
            // passes starts a scene and deactivates the room panel.
            actionOnChoose();
            Common.manager.SaveManager.LoadCurrentCombatData().indexSettings = indexRoom;
            Debug.Log(indexRoom);
        }
    }

    private void Start()
    {
        // Added in code, so the pointer handlers need no inspector wiring.
        var trigger = gameObject.AddComponent<EventTrigger>();
        trigger.triggers.Add(CreateEntry(EventTriggerType.PointerEnter, OnPointerEnter));
        trigger.triggers.Add(CreateEntry(EventTriggerType.PointerExit, OnPoinerExit));
        trigger.triggers.Add(CreateEntry(EventTriggerType.PointerClick, OnPointerClick));
    }

    private EventTrigger.Entry CreateEntry(EventTriggerType type, Action action)
    {
        var entry = new EventTrigger.Entry
        {
            eventID = type
        };
        // The event data argument is ignored; the entry just calls the parameterless action.
        entry.callback.AddListener(data => { action(); });

        return entry;
    }
}
