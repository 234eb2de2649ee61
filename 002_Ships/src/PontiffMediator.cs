/// <summary>
/// Binds this object's Pontiff view, then registers it as a throne.
/// </summary>
public class PontiffMediator : BasePontiffMediator
{
    public override void OnRegister()
    {
        this.view = GetComponent<Thrones.Pontiff>();
        base.OnRegister();
        RegisterThrone();
    }
}
