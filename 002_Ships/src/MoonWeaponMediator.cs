/*
 * Gets the MoonWeaponView on this object, then registers it for firing.
 */
using Weapons;

public class MoonWeaponMediator : BaseMoonWeaponMediator
{
	public override void OnRegister()
	{
		moonWeaponView = GetComponent<MoonWeaponView>();
        base.OnRegister();
        registerWeapon();
	}
}
