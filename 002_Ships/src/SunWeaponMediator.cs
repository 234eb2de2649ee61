/// <summary>
/// Fetches the sibling SunWeaponView before base registration, then registers it.
/// </summary>
public class SunWeaponMediator : BaseSunWeaponMediator
{
    public override void OnRegister()
    {
        sunWeaponView = GetComponent<SunWeaponView>();
        base.OnRegister();
        registerWeapon();
    }
}
