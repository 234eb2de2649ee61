/// <summary>
/// Binds this object's Messiah view, then registers it as a throne.
/// </summary>
public class MessiahMediator: BaseMessiahMediator
{
    public override void OnRegister()
    {
        this.view = GetComponent<Thrones.Messiah>();
        base.OnRegister();
        RegisterThrone();
    }
}
