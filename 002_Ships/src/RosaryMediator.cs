/// <summary>
/// Fetches Rosary into view before base registration, then registers it as a shield.
/// </summary>
public class RosaryMediator : BaseRosaryMediator
{
    public override void OnRegister()
    {
        view = GetComponent<Rosary>();
        base.OnRegister();
        RegisterShield(view);
    }
}
