/// <summary>
/// Binds this object's Logos view, then registers it as a throne.
/// </summary>
public class LogosMediator : BaseLogosMediator
{
    public override void OnRegister()
    {
        this.view = GetComponent<Thrones.Logos>();
        base.OnRegister();
        RegisterThrone();
    }
}
