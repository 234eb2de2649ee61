/*
 * Fetches the sibling AceWeaponView before base registration, then registers that weapon.
 */
using Weapons;

public class AceWeaponMediator : BaseAceWeaponMediator
{
    public override void OnRegister()
    {
        aceWeaponView = GetComponent<AceWeaponView>();
        base.OnRegister();
        registerWeapon();
    }

}
