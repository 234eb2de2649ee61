/*
 * Gets the StarWeaponView on this object, then registers it for firing.
 */
using Weapons;

public class StarWeaponMediator : BaseStarWeaponMediator
{
	public override void OnRegister()
	{
		starWeaponView = GetComponent<StarWeaponView>();
        base.OnRegister();
        registerWeapon(starWeaponView);
	}
}
