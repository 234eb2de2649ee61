/*
 * Gets the HermitWeaponView on this object, then registers it for firing.
 */
using Weapons;

public class HermitWeaponMediator : BaseHermitWeaponMediator
{
	public override void OnRegister()
	{
		hermitWeaponView = GetComponent<HermitWeaponView>();
        base.OnRegister();
        registerWeapon(hermitWeaponView);
	}
}
