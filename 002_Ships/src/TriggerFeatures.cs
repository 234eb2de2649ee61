/*
 * Static EventTrigger helpers. AddTrigger always adds a new EventTrigger component, even when one
 * already exists. CreateEntry builds an entry for one event type whose callback ignores the event
 * data and runs a parameterless action; the caller must still add the entry to a trigger's
 * triggers list.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class TriggerFeatures
{
	public static EventTrigger AddTrigger(GameObject obj)
	{
		var trigger = obj.AddComponent<EventTrigger>();
		return trigger;
	}

	public static EventTrigger.Entry CreateEntry(EventTriggerType type, Action action)
	{
		var entry = new EventTrigger.Entry { eventID = type };
		entry.callback.AddListener(data => { action(); });
		return entry;
	}
}
