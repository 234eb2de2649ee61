/*
 * Base equipment component: Activate dispatches ActivateSignal, which mediators subscribe to in
 * Start.
 */
using UnityEngine;

public class RogueliteEquipmentView : MonoBehaviour
{
    public bool isSetUp = false;

    public Signal ActivateSignal = new Signal();

    public void Activate()
    {
        ActivateSignal.Dispatch();
    }
}
