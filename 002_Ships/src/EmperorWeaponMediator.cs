/// <summary>
/// Fetches the sibling EmperorWeaponView before base registration, then registers that weapon.
/// </summary>
public class EmperorWeaponMediator : BaseEmperorWeaponMediator
{
    public override void OnRegister()
    {
        emperorWeaponView = GetComponent<EmperorWeaponView>();
        base.OnRegister();
        registerWeapon();
    }
}
