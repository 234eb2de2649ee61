/*
 * Gets the DeathWeaponView on this object before the base registration, then registers it as the
 * weapon.
 */
using Ships;
using UnityEngine;
using Weapons;

public class DeathWeaponMediator : BaseDeathWeaponMediator
{
    public override void OnRegister()   
    {       
        deathWeaponView = GetComponent<DeathWeaponView>();
        base.OnRegister();
        registerWeapon();
    }
}
