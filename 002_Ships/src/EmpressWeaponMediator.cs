/// <summary>
/// Fetches the sibling EmpressWeaponView before base registration, then registers that weapon.
/// </summary>
public class EmpressWeaponMediator : BaseEmpressWeaponMediator
{
    public override void OnRegister()
    {
        empressWeaponView = GetComponent<EmpressWeaponView>();
        base.OnRegister();
        registerWeapon();
    }
}
