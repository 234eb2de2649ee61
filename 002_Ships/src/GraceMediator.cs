/// <summary>
/// Fetches Grace before base registration, then registers it as a dominion.
/// </summary>
public class GraceMediator : BaseGraceMediator
{
    public override void OnRegister()
    {
        grace = GetComponent<Dominions.Grace>();
        base.OnRegister();
        RegisterDominion(grace);
    }
}
