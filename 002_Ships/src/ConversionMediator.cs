/// <summary>
/// Fetches Conversion before base registration, then registers it as a dominion.
/// </summary>
public class ConversionMediator : BaseConversionMediator
{
    public override void OnRegister()
    {
        conversion = GetComponent<Dominions.Conversion>();
        base.OnRegister();
        RegisterDominion(conversion);
    }
}
