/// <summary>
/// Fetches the sibling DevilWeaponView before base registration, then registers it.
/// </summary>
public class DevilWeaponMediator : BaseDevilWeaponMediator
{
    public override void OnRegister()
    {
        devilWeaponView = GetComponent<DevilWeaponView>();
        base.OnRegister();
        registerWeapon();
    }
}
