/*
 * Gets the TowerWeaponView on this object before the base registration, then registers it as the
 * weapon.
 */
using RoleSystem;
using Ships;
using UnityEngine;
using Weapons;

public class TowerWeaponMediator : BaseTowerWeaponMediator
{
    public override void OnRegister()
    {
        towerWeaponView = GetComponent<TowerWeaponView>();
        base.OnRegister();
        registerWeapon();
    }
}
