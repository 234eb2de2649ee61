/*
 * Gets the MagicianWeaponView on this object, then registers it for firing.
 */
using Weapons;

public class MagicianWeaponMediator : BaseMagicianWeaponMediator
{
	public override void OnRegister()
	{
		magicianWeaponView = GetComponent<MagicianWeaponView>();
		base.OnRegister();
		registerWeapon(magicianWeaponView);
	}
}
