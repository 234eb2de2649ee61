/*
 * Gets the FoolWeaponView on this object, then registers it for firing.
 */
using Weapons;

public class FoolWeaponMediator : BaseFoolWeaponMediator
{
	public override void OnRegister()
	{
		foolWeaponView = GetComponent<FoolWeaponView>();
        base.OnRegister();
        registerWeapon();
	}
}
