/// <summary>
/// Fetches the Damnation view, then registers it through the shared lifecycle.
/// </summary>
public class DamnationMediator : BaseDamnationMediator
{
	public override void OnRegister()
	{
		view = GetComponent<Damnation>();
		base.OnRegister();
		RegisterSoul(view);
	}
}
