/// <summary>
/// Fetches Remorse before base registration, then registers it as a shield.
/// </summary>
public class RemorseMediator : BaseRemorseMediator
{
    public override void OnRegister()
    {
        remorse = GetComponent<Dominions.Remorse>();
        base.OnRegister();
        RegisterShield(remorse);
    }
}
