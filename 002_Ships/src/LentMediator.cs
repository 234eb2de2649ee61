/// <summary>
/// Fetches Lent before base registration, then registers it as a shield.
/// </summary>
public class LentMediator : BaseLentMediator
{
    public override void OnRegister()
    {
        lent = GetComponent<Lent>();
        base.OnRegister();
        RegisterShield(lent);
    }
}
