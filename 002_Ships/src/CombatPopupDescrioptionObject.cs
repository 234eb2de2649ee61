/*
 * Shows the shared combat popup while the pointer is over this object, through both UI pointer
 * events and collider mouse events, unless equipment info is open. On each enter it rebuilds the
 * popup strings from the linked enemy, or from the object's own name, and passes them to the popup
 * view before showing it.
 */
using System;
using Mgl;
using Ships;
using UnityEngine;
using UnityEngine.EventSystems;
using Weapons;

public class CombatPopupDescrioptionObject : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    /// <summary>
    /// Hides the inherited name property and holds the popup header.
    /// </summary>
    public string name;

    public string description;

    public string info;

    public string color;

    public Enemy enemy;

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (!Common.manager.isEquipInfo)
        {
            SetTextInPopup();
            Combat.Manager.combatPopupDescriptionView.Show();
        }
    }
    public void OnPointerExit(PointerEventData eventData)
    {
        if (!Common.manager.isEquipInfo)
        {
            Combat.Manager.combatPopupDescriptionView.Hide();
        }
    }
    private void OnMouseEnter()
    {
        if (!Common.manager.isEquipInfo)
        {
            SetTextInPopup();
            Combat.Manager.combatPopupDescriptionView.Show();
        }
    }

    private void OnMouseExit()
    {
        if (!Common.manager.isEquipInfo)
        {
            Combat.Manager.combatPopupDescriptionView.Hide();
        }
    }

    private void SetTextInPopup()
    {
        // Damage here is base damage times the enemy's calculated Damage stat. Without an enemy
        // that has a healthPoint, color and info keep their current values.
        if (enemy && enemy.healthPoint != null)
        {
            name = enemy.name.Split('(')[0];

            color = "enemy_color_" + enemy.shipColor.ToString().ToLower() + "_help_text";
            info = I18n.Instance.__("Health", Array.Empty<object>()) + ": " +
                (int) enemy.healthPoint._healthPoints;
            info += "\n" +
                    I18n.Instance.__("Damage", Array.Empty<object>()) + ": " +
                    enemy.GetComponent<Weapon>()._settings.baseDamage *
                    enemy.roleSystem.GetStat(RoleSystem.RoleSystemInstance.CalculatedStats.Damage);
        }
        else
        {
            name = gameObject.name.Split('(')[0];
        }

        description = name.ToLower() + "_help_text";

        Combat.Manager.combatPopupDescriptionView.SetText(name, description, color, info);
    }
}
