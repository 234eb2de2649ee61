/*
 * Slot that takes a dropped item, fires the item's main AlternativeButton click and then announces
 * the item on ActivateSignal; null items are ignored.
 */
using UnityEngine;

public class SlotButton : MonoBehaviour
{
    public Signal<DragAndDropItem> ActivateSignal = new Signal<DragAndDropItem>();
    
    public virtual void Activate(DragAndDropItem item)
    {
        if (item == null)
        {
            return;
        }
        Debug.Log("Activate standart slot");
        item.GetComponent<AlternativeButton>().mainClick.Invoke(); 
        ActivateSignal.Dispatch(item);
    }
}
