/*
 * Gets the HighPriestessWeaponView on this object before the base registration runs, then
 * registers it as the weapon.
 */
using RoleSystem;
using Ships;
using static Ships.Enemy;
using UnityEngine;
using Weapons;

public class HighPriestessWeaponMediator : BaseHighPriestessWeaponMediator
{
    public override void OnRegister()
    {
        highPriestessWeaponView = GetComponent<HighPriestessWeaponView>();
        base.OnRegister();
        registerWeapon();
    }
}
