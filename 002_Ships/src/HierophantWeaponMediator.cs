/*
 * Gets the HierophantWeaponView on this object, then registers it for firing.
 */
using Weapons;

public class HierophantWeaponMediator : BaseHierophantWeaponMediator
{
	public override void OnRegister()
	{
		hierophantWeaponView = GetComponent<HierophantWeaponView>();
		base.OnRegister();
        registerWeapon();
	}
}
