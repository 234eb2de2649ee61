/*
 * Re-dispatches Unity mouse enter and exit callbacks as signals that carry this GameObject.
 */
using strange.extensions.signal.impl;
using UnityEngine;

public class MouseObjectAction : MonoBehaviour
{
    public Signal<GameObject> MouseEnterSignal = new Signal<GameObject>();
    public Signal<GameObject> MouseExitSignal = new Signal<GameObject>();
    /// <summary>
    /// Unity calls this only when the object has a collider or is a GUI element under the pointer.
    /// </summary>
    private void OnMouseEnter()
    {
        Debug.LogError("Enter");
        MouseEnterSignal.Dispatch(gameObject);
    }

    private void OnMouseExit()
    {
        MouseExitSignal.Dispatch(gameObject);
    }
}
