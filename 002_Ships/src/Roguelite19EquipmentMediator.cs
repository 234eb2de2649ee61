/*
 * On activation, fixes a changer worth 10% of the ship's armor and registers a color HUD
 * component. When the HUD signals green, the changer goes onto Armor; on any other color it is
 * removed.
 */
using Ships;
using RoleSystem;
using UnityEngine;

public class Roguelite19EquipmentMediator : Mediator
{
    private Nineteen view;

    private void Start()
    {
        SetComponent(ref view);
        view.ActivateSignal.AddListener(OnActivate);
        view.isSetUp = true;
    }

    private void OnActivate()
    {
        view.roleSystemInstance = view.GetComponent<RoleSystemInstance>();
        // The amount is taken once, here: armor 50 gives a changer of 5, even if armor changes
        // later.
        view.changer = new RoleSystem.StatChanger(view.roleSystemInstance.GetStat(RoleSystemInstance.CalculatedStats.Armor) * 0.1f, false);
        GameObject.FindObjectOfType<HUDManager>().AddColorHUDComponent().NextColorSignal.AddListener(OnNextColor);
    }

    private void OnNextColor(EnemyColor color)
    {
        if(color == EnemyColor.green)
        {
            // The same changer object is added and removed, so RemoveChanger targets exactly what
            // green added.
            view.roleSystemInstance.ShipStats[RoleSystemInstance.CalculatedStats.Armor.ToString()].AddChanger(view.changer);
        }
        else
        {
            view.roleSystemInstance.ShipStats[RoleSystemInstance.CalculatedStats.Armor.ToString()].RemoveChanger(view.changer);
        }
    }
}
