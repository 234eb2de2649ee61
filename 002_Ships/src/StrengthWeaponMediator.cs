/*
 * Gets the StrengthWeaponView on this object, then registers it for firing.
 */
using Weapons;

public class StrengthWeaponMediator : BaseStrengthWeaponMediator
{
	public override void OnRegister()
	{
		strengthWeaponView = GetComponent<StrengthWeaponView>();
		base.OnRegister();
		registerWeapon();
	}
}
