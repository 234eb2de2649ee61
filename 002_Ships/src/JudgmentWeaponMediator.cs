/// <summary>
/// Fetches the sibling JudgmentWeaponView before base registration, then registers that weapon.
/// </summary>
public class JudgmentWeaponMediator : BaseJudgmentWeaponMediator
{
    public override void OnRegister()
    {
        judgmentWeaponView = GetComponent<JudgmentWeaponView>();
        base.OnRegister();
        registerWeapon();
    }
}
