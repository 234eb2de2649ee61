/*
 * Binds the TemperanceWeaponView on this object before the base registration reads it, then
 * registers the weapon.
 */
using Ships;
using UnityEngine;

public class TemperanceWeaponMediator : BaseTemperanceWeaponMediator
{
    public override void OnRegister()
    {
        temperanceWeaponView = GetComponent<TemperanceWeaponView>();
        base.OnRegister();
        registerWeapon();
    }
}
