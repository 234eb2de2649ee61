/*
 * A UI button that turns each pointer event into a Signal and tracks whether it is held.
 * TouchControllerMediator checks the held state once per frame.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TouchButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler, IPointerEnterHandler,
    IPointerExitHandler
{
    private bool _isButtonDown = false;

    public bool isButtonDown
    {
        get { return _isButtonDown; }
        private set { _isButtonDown = value; }
    }

    public Signal downSignal = new Signal();
    public Signal upSignal = new Signal();
    public Signal clickSignal = new Signal();
    public Signal enterSignal = new Signal();
    public Signal exitSignal = new Signal();

    public void OnPointerDown(PointerEventData eventData)
    {
        // The signal fires before the flag changes, so downSignal listeners still read
        // isButtonDown as false.
        downSignal.Dispatch();
        isButtonDown = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        // Likewise, upSignal listeners still read isButtonDown as true.
        upSignal.Dispatch();
        isButtonDown = false;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        clickSignal.Dispatch();
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        enterSignal.Dispatch();
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        exitSignal.Dispatch();
    }
}
