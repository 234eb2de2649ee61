/*
 * Gets the HangedManWeaponView on this object before the base registration, then registers it as
 * the weapon.
 */
using RoleSystem;
using Ships;
using static Ships.Enemy;
using UnityEngine;
using Weapons;

public class HangedManWeaponMediator : BaseHangedManWeaponMediator
{
    public override void OnRegister()
    {
        hangedManWeaponView = GetComponent<HangedManWeaponView>();
        base.OnRegister();
        registerWeapon();
    }
}
