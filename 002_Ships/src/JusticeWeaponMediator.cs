/*
 * Gets the JusticeWeaponView on this object, then registers it for firing.
 */
using Weapons;

public class JusticeWeaponMediator : BaseJusticeWeaponMediator
{
	public override void OnRegister()
	{
		justiceWeaponView = GetComponent<JusticeWeaponView>();
        base.OnRegister();
        registerWeapon();
	}
}
