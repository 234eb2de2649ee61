/*
 * Gets the WheelOfFortuneWeaponView on this object before the base registration runs, then
 * registers it as the weapon.
 */
using RoleSystem;
using Ships;
using static Ships.Enemy;
using UnityEngine;
using Weapons;

public class WheelOfFortuneWeaponMediator : BaseWheelOfFortuneWeaponMediator
{
    public override void OnRegister()
    {
        wheelOfFortuneWeaponView = GetComponent<WheelOfFortuneWeaponView>();
        base.OnRegister();
        registerWeapon();
    }
}
