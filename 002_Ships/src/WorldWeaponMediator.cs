/// <summary>
/// Fetches the sibling WorldWeaponView before base registration, then registers it.
/// </summary>
public class WorldWeaponMediator : BaseWorldWeaponMediator
{
    public override void OnRegister()
    {
        worldWeaponView = GetComponent<WorldWeaponView>();
        base.OnRegister();
        registerWeapon();
    }
}
