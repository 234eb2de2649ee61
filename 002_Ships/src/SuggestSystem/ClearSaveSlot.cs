/*
 * Clear deletes the save, marked as campaign when the current combat type is Campaign, empties the
 * constructor and passes a fresh ShipData to its UpgradeShip listeners.
 */
using UnityEngine;

namespace SuggestSystem
{
    public class ClearSaveSlot : MonoBehaviour
    {
        public UIShipConstructor constructor;

        public void Clear()
        {

            SaveManager.DeleteSave(GameManager.instance.CurrentType == CombatType.Campaign);
            ShipData data = new ShipData();

            constructor.Clear();
            constructor.UpgradeShip.Invoke(data);
        }
    }
}
