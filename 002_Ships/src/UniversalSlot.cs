/*
 * Slot variant that fires the item's alternative click instead of the main one and then dispatches
 * ActivateSignal.
 */
using UnityEngine;

public class UniversalSlot : SlotButton
{
    public override void Activate(DragAndDropItem item)
    {
        if (item == null)
        {
            return;
        }
        Debug.Log("Activate universal slot");
        item.GetComponent<AlternativeButton>().alterClick.Invoke();
        ActivateSignal.Dispatch(item);
    }   
}
