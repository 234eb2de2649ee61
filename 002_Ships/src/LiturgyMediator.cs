/// <summary>
/// Fetches Liturgy before base registration, then registers it as a shield.
/// </summary>
public class LiturgyMediator : BaseLiturgyMediator
{
    public override void OnRegister()
    {
        liturgy = GetComponent<Dominions.Liturgy>();
        base.OnRegister();
        RegisterShield(liturgy);
    }
}
