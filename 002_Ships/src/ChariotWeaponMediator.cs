/*
 * Gets the ChariotWeaponView on this object, then registers it for firing.
 */
using Weapons;

public class ChariotWeaponMediator : BaseChariotWeaponMediator
{
    public override void OnRegister()
    {
        chariotWeaponView = GetComponent<ChariotWeaponView>();
        base.OnRegister();
        registerWeapon();
    }
}
