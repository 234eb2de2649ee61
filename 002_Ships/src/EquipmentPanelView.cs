/*
 * Popup listing the current ship's equipment. Show rebuilds everything from save data: fixed slots
 * get icons, and in Roguelite mode extra pooled icons are added for temporary effects and
 * equipment. Show and Hide also set and clear Common.manager.isEquipInfo, and Hide closes the
 * description view that belongs to the scene set in _scene.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class EquipmentPanelView : BasePopup
{
    public GameObject prefabImage;
    public Image backShip;
    public EquipmentPopupDescriptionObject gunImage;
    public EquipmentPopupDescriptionObject spellImage;
    public EquipmentPopupDescriptionObject tacticImage;
    public EquipmentPopupDescriptionObject fighterImage;
    public EquipmentPopupDescriptionObject shieldImage;
    public EquipmentPopupDescriptionObject alternativeImage;
    public Transform equipmentContent;
    public Scrollbar scrollbar;
    public PopupDescriptionView descriptionView;

    [SerializeField] private SceneGroups _scene;

    /// <summary>
    /// Holds the icons made by AddEquipment, so the next Show can destroy them before rebuilding.
    /// </summary>
    public List<EquipmentPopupDescriptionObject> objects = new List<EquipmentPopupDescriptionObject>();

    public override void Show()
    {
        base.Show();
        // Destroys the icons left from the previous Show, so repeated opening does not duplicate
        // entries.
        foreach (var obj in objects)
        {
            Destroy(obj.gameObject);
        }
        objects.Clear();
        var data = Common.manager.SaveManager.LoadCurrentShipsData();
        AddImage(data.fighter.ToString(), ref fighterImage);
        AddImage(data.firstGun.ToString(), ref gunImage);
        // The four second items all write into alternativeImage, so the last one whose name isn't
        // "null" wins. A second tactic, for example, replaces a second gun's icon.
        AddImage(data.secondGun.ToString(), ref alternativeImage);
        AddImage(data.shield.ToString(), ref shieldImage);
        AddImage(data.secondShield.ToString(), ref alternativeImage);
        AddImage(data.spell.ToString(), ref spellImage);
        AddImage(data.secondSpell.ToString(), ref alternativeImage);
        AddImage(data.tactic.ToString(), ref tacticImage);
        AddImage(data.secondTactic.ToString(), ref alternativeImage);
        
        // The background uses the fighter's name with "Full" appended as the icon key.
        backShip.sprite = Common.manager.shipTextures.GetIcon(data.fighter + "Full");

        if (Common.manager.gameManager.CurrentType == CombatType.Roguelite)
        {
            var rd = Common.manager.SaveManager.LoadRogueliteData();
            foreach (var tempEffect in rd.tempEffects)
            {
                AddEquipment(tempEffect.name.ToString());
            }
            foreach (var item in rd.equipment)
            {
                AddEquipment(item.ToString());
            }
        }
        
        Common.manager.isEquipInfo = true;
        // Any description left open is hidden whenever the popup opens.
        descriptionView.Hide();
    }

    public override void Hide()
    {
        base.Hide();
        Common.manager.isEquipInfo = false;
        // Only Constructor and Combat have a description view to close; any other scene value
        // closes nothing.
        if (_scene == SceneGroups.Constructor)
        {
            Constructor.Manager.descriptionView.Hide();
        }
        if (_scene == SceneGroups.Combat)
        {
            Combat.Manager.combatPopupDescriptionView.Hide();
        }
    }

    private void AddImage(string name, ref EquipmentPopupDescriptionObject descriptionObject)
    {
        // An item whose name reads "null" in any letter case counts as an empty slot and leaves
        // the slot as it was.
        if (name.ToLower() == "null")
        {
            return;
        }
        descriptionObject.image.sprite = Common.manager.shipTextures.GetIcon(name);
        descriptionObject.name = name;
    }

    public void AddEquipment(string name)
    {
        if (name.ToLower() == "null")
        {
            return;
        }
        // Create followed by reuse spawns the icon prefab under equipmentContent; reuse fills
        // temp.newGameObject, which is read below.
        var temp = new PoolObjectVO(prefabImage, Vector3.zero, Quaternion.identity, equipmentContent);
        Common.CreateObjectInPoolSignal.Dispatch(temp);
        Common.ReuseObjectInPoolSignal.Dispatch(temp);
        var o = temp.newGameObject.GetComponent<EquipmentPopupDescriptionObject>();
        o.name = name;
        o.image.sprite = Common.manager.shipTextures.GetIcon(name);
        objects.Add(o);
        // Moves the scrollbar to its value-1 end after each addition.
        scrollbar.value = 1;
    }
}
