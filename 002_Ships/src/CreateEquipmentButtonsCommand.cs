/*
 * Builds the equipment info buttons for the current run from the save data. One pool entry is
 * registered for the button prefab, and each reuse call below takes an object from it for an item
 * the controller reports as having no button yet. Permanent equipment is handled first, then
 * temporary effects. Each button gets the icon matching its enum name and is added to the
 * controller's equipment list.
 */
using strange.extensions.command.impl;
using UnityEngine;

public class CreateEquipmentButtonsCommand
{
    public void Execute()
    {
        Debug.Log(GetType() + ": Execute");
        var vo = new PoolObjectVO(Roguelite.Manager.controller.equipmentButtonPrefab, Vector3.zero, Quaternion.identity, Roguelite.Manager.controller.equipmentButtonsContent, 5);
        Common.CreateObjectInPoolSignal.Dispatch(vo);

        foreach(var equip in Common.manager.SaveManager.LoadRogueliteData().equipment)
        {
            if (Roguelite.Manager.controller.CheckEquipmentButton(equip) == false)
            {
                Common.ReuseObjectInPoolSignal.Dispatch(vo);

                var equipButton = vo.newGameObject.GetComponent<RogueliteEquipmentInfoButtonView>();
                equipButton.image.sprite = Common.manager.shipTextures.GetIcon(equip.ToString());
                equipButton.equipName = equip;
                Roguelite.Manager.controller.equipments.Add(equipButton);
            }
        }
        foreach(var temp in Common.manager.SaveManager.LoadRogueliteData().tempEffects)
        {
            // Temporary effects without "Buff" in their name, such as Eight, get no button here.
            if (temp.name.ToString().Contains("Buff"))
            {
                if (Roguelite.Manager.controller.CheckEquipmentButton(temp.name) == false)
                {
                    Common.ReuseObjectInPoolSignal.Dispatch(vo);

                    var equipButton = vo.newGameObject.GetComponent<RogueliteEquipmentInfoButtonView>();
                    equipButton.image.sprite = Common.manager.shipTextures.GetIcon(temp.name.ToString());
                    equipButton.equipName = temp.name;
                    Roguelite.Manager.controller.equipments.Add(equipButton);
                }
            }
        }
    }
}
