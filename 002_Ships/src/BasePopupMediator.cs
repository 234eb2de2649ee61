/*
 * Base for popup mediators that adds UI sound and event wiring. The click and hover handlers play
 * the shared UI sounds from Common.manager.SFXManager through its uiSource, and skip playback when
 * no clip is assigned. The Add* helpers attach EventTrigger entries so that a pointer or base
 * event on a GameObject calls a handler, and they pass that GameObject back to the handler.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public class BasePopupMediator : MonoBehaviour
{
	protected virtual void OnAudioButtonClick()
	{
		// A missing click clip makes the Unity null check fail, so nothing plays.
		if (Common.manager.SFXManager.uiSounds.click)
		{
			Common.manager.SFXManager.uiSource.PlayOneShot(Common.manager.SFXManager.uiSounds.click);
		}
	}
	/// <summary>
	/// This overload takes a bool so it can serve as a listener that passes a bool; the value is
	/// ignored.
	/// </summary>
	protected virtual void OnAudioButtonClick(bool value)
	{
		if (Common.manager.SFXManager.uiSounds.click)
		{
			Common.manager.SFXManager.uiSource.PlayOneShot(Common.manager.SFXManager.uiSounds.click);
		}
	}
	protected virtual void AddPointerEnterEventSound(GameObject obj)
	{
		obj.AddComponent<EventTrigger>();
		EventTrigger trigger = obj.GetComponent<EventTrigger>();
		EventTrigger.Entry entry = new EventTrigger.Entry();
		entry.eventID = EventTriggerType.PointerEnter;
		// The raw BaseEventData is cast to PointerEventData, which holds for pointer events such
		// as PointerEnter.
		entry.callback.AddListener(data => OnPointerEnterSoundDelegate((PointerEventData)data));
		trigger.triggers.Add(entry);
	}
	protected virtual void AddPointerEvent(GameObject obj, EventTriggerType triggerType, Action<PointerEventData, GameObject> action)
	{
		// An existing EventTrigger is reused, so repeated calls add more entries to one component
		// instead of stacking components.
		if (obj.GetComponent<EventTrigger>() == null)
		{
			obj.AddComponent<EventTrigger>();
		}

		EventTrigger trigger = obj.GetComponent<EventTrigger>();
		EventTrigger.Entry entry = new EventTrigger.Entry();
		entry.eventID = triggerType;
		// obj is captured in the lambda, so one handler method can serve many objects and still
		// tell which one fired.
		entry.callback.AddListener(data => action((PointerEventData)data, obj));
		trigger.triggers.Add(entry);
	}
	protected virtual void AddBaseEvent(GameObject obj, EventTriggerType triggerType, Action<BaseEventData, GameObject, EventTriggerType> action)
	{
		if (obj.GetComponent<EventTrigger>() == null)
		{
			obj.AddComponent<EventTrigger>();
		}

		EventTrigger trigger = obj.GetComponent<EventTrigger>();
		EventTrigger.Entry entry = new EventTrigger.Entry();
		entry.eventID = triggerType;
		// triggerType is passed back as well, so one handler registered for several event types
		// can branch on which one fired.
		entry.callback.AddListener(data => action(data, obj, triggerType));
		trigger.triggers.Add(entry);
	}
	protected virtual void OnPointerEnterSoundDelegate(PointerEventData data)
	{
		if (Common.manager.SFXManager.uiSounds.hover)
		{
			Common.manager.SFXManager.uiSource.PlayOneShot(Common.manager.SFXManager.uiSounds.hover);
		}
	}
}
