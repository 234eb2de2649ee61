/// <summary>
/// Fetches Sacrament before base registration, then registers it as a dominion.
/// </summary>
public class SacramentMediator : BaseSacramentMediator
{
    public override void OnRegister()
    {
        sacrament = GetComponent<Dominions.Sacrament>();
        base.OnRegister();
        RegisterDominion(sacrament);
    }
}
