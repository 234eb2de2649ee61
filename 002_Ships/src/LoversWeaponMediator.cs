/*
 * Gets the LoversWeaponView on this object, then registers it for firing.
 */
using Weapons;

public class LoversWeaponMediator : BaseLoversWeaponMediator
{
	public override void OnRegister()
	{
		loversWeaponView = GetComponent<LoversWeaponView>();
        base.OnRegister();
        registerWeapon(loversWeaponView);
	}
}
