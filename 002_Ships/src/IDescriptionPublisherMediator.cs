using System.Collections;
using UI;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Base of the mediators of the description publishers (UI.IDescriptionPublisher, a BasePopup, so
/// its mediator is a BasePopupMediator). RegisterDescription takes the publisher, hooks the
/// pointer's enter and exit on this object once, and registers the description (Register, which
/// reads the settings). Entering runs PointerEnterWithoutHint at once; when the pointer stays for
/// the publisher's delay the hint label shows (PointerEnterWithHint) and it hides again after
/// TimeForStillHint. Leaving runs PointerExitWithHint or PointerExitWithoutHint, whichever matches.
/// Despite the I, a class: the subclasses override its methods.
/// </summary>
public abstract class IDescriptionPublisherMediator : BasePopupMediator
{
    private IDescriptionPublisher publisher;
    private bool isPointerEventsAdded;
    private bool isHintShown;
    private IEnumerator hintCoroutine;

    protected void RegisterDescription(IDescriptionPublisher publisher)
    {
        this.publisher = publisher;
        if (!isPointerEventsAdded)
        {
            AddPointerEvent(gameObject, EventTriggerType.PointerEnter, OnPointerEnter);
            AddPointerEvent(gameObject, EventTriggerType.PointerExit, OnPointerExit);
            isPointerEventsAdded = true;
        }
        Register();
    }

    /// <summary>
    /// Reads the description settings again, for instance when a pooled object is reused.
    /// </summary>
    protected virtual void Register()
    {
        GetSettingsForDescription();
    }

    /// <summary>
    /// Fills the publisher's header and text keys.
    /// </summary>
    public abstract void GetSettingsForDescription();

    /// <summary>
    /// Puts the hint label at the pointer, plus the publisher's offset, writes the header into its
    /// texts and shows it.
    /// </summary>
    public virtual void PointerEnterWithHint()
    {
        Transform label = publisher.descriptionLable;
        label.position = publisher.hintPos + (Vector3)publisher.hintOffset;
        foreach (LocaledText text in label.GetComponentsInChildren<LocaledText>(true))
        {
            text.text = publisher.descriptionHeader;
        }
        label.gameObject.SetActive(true);
    }

    public virtual void PointerEnterWithoutHint()
    {
    }

    public virtual void PointerExitWithHint()
    {
        HideHint();
    }

    public virtual void PointerExitWithoutHint()
    {
    }

    private void OnPointerEnter(PointerEventData data, GameObject obj)
    {
        if (hintCoroutine != null)
        {
            StopCoroutine(hintCoroutine);
        }
        isHintShown = false;
        PointerEnterWithoutHint();
        hintCoroutine = ShowHint();
        StartCoroutine(hintCoroutine);
    }

    private void OnPointerExit(PointerEventData data, GameObject obj)
    {
        if (hintCoroutine != null)
        {
            StopCoroutine(hintCoroutine);
            hintCoroutine = null;
        }
        if (isHintShown)
        {
            PointerExitWithHint();
        }
        else
        {
            PointerExitWithoutHint();
        }
        isHintShown = false;
    }

    /// <summary>
    /// Real-time waits, so the hint works in a paused battle too.
    /// </summary>
    private IEnumerator ShowHint()
    {
        yield return new WaitForSecondsRealtime(publisher.delay);
        isHintShown = true;
        PointerEnterWithHint();
        yield return new WaitForSecondsRealtime(publisher.TimeForStillHint);
        HideHint();
        hintCoroutine = null;
    }

    private void HideHint()
    {
        if (publisher.descriptionLable)
        {
            publisher.descriptionLable.gameObject.SetActive(false);
        }
    }
}
