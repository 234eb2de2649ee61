using UnityEngine;

/// <summary>
/// Base of the popup views: a popup shows and hides by activating its GameObject.
/// BasePopupMediator is its pair.
/// </summary>
public abstract class BasePopup : MonoBehaviour, IBasePopup
{
    /// <summary>
    /// Dispatched each time the popup is shown, after it is active.
    /// </summary>
    public Signal ShowSignal = new Signal();

    public virtual void Show()
    {
        gameObject.SetActive(true);
        ShowSignal.Dispatch();
    }

    public virtual void Hide()
    {
        gameObject.SetActive(false);
    }

    public bool IsShowing()
    {
        return gameObject.activeSelf;
    }
}
