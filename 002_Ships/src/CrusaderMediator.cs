/// <summary>
/// Binds this object's Crusader view, then registers it as a throne.
/// </summary>
public class CrusaderMediator : BaseCrusaderMediator
{
    public override void OnRegister()
    {
        this.view = GetComponent<Thrones.Crusader>();
        base.OnRegister();
        RegisterThrone();
    }
}
