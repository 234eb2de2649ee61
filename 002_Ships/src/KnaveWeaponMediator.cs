/*
 * Gets the KnaveWeaponView on this object, then registers it for firing.
 */
using Weapons;

public class KnaveWeaponMediator : BaseKnaveWeaponMediator
{
	public override void OnRegister()
	{
		knaveWeaponView = GetComponent<KnaveWeaponView>();
	    base.OnRegister();
        registerWeapon(knaveWeaponView);
	}
}
