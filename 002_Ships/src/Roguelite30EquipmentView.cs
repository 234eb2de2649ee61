/*
 * Grants up to three equipment pieces the saved inventory lacks. It draws values through
 * RandomEnumValues(36, true) and adds each new name to the inventory. For each new name the
 * controller has no button for yet, it takes a button from a pool prewarmed with 5 instances. It
 * then sets the button's icon and name and registers it with the controller.
 */
using UnityEngine;

public class Roguelite30EquipmentView : MonoBehaviour
{
    public static void AddEquipment()
    {
        var inventory = Common.manager.SaveManager.LoadRogueliteData();
        var list = EnumFeatures.RandomEnumValues<RogueliteEquipmentName>(36, true);
        var counter = 0;
        var prefab = Roguelite.Manager.controller.equipmentButtonPrefab;
        var content = Roguelite.Manager.controller.equipmentButtonsContent;
        // One VO serves both the prewarm and every later reuse; each reuse overwrites
        // newGameObject.
        var poolEnemyVO = new PoolObjectVO(prefab, new Vector3(), Quaternion.identity, content, count: 5);
        Common.CreateObjectInPoolSignal.Dispatch(poolEnemyVO);
        foreach (var equipName in list)
        {
            if (!inventory.equipment.Contains(equipName))
            {
                inventory.equipment.Add(equipName);
                if (!Roguelite.Manager.controller.CheckEquipmentButton(equipName))
                {
                    Common.ReuseObjectInPoolSignal.Dispatch(poolEnemyVO);
                    var equipmentButton = poolEnemyVO.newGameObject.GetComponent<RogueliteEquipmentInfoButtonView>();
                    equipmentButton.image.sprite = Common.manager.shipTextures.GetIcon(equipName.ToString());
                    equipmentButton.equipName = equipName;
                    Roguelite.Manager.controller.equipments.Add(equipmentButton);
                }

                // Counts every addition, including names whose button already existed.
                counter++;
            }

            // If fewer than three drawn names are new, the loop ends with fewer additions.
            if (counter >= 3) break;
        }
    }
}
