/// <summary>
/// Binds this object's Inquisitor view, then registers it as a throne.
/// </summary>
public class InquisitorMediator : BaseInquisitorMediator
{
    public override void OnRegister()
    {
        this.view = GetComponent<Thrones.Inquisitor>();
        base.OnRegister();
        RegisterThrone();
    }
}
