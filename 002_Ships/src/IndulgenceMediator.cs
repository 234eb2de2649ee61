/// <summary>
/// Fetches Indulgence before base registration, then registers it as a shield.
/// </summary>
public class IndulgenceMediator : BaseIndulgenceMediator
{
    public override void OnRegister()
    {
        indulgence = GetComponent<Indulgence>();
        base.OnRegister();
        RegisterShield(indulgence);
    }
}
