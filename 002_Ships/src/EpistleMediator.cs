/// <summary>
/// Fetches the Epistle view, then registers it through the shared lifecycle.
/// </summary>
public class EpistleMediator : BaseEpistleMediator
{
	public override void OnRegister()
	{
		view = GetComponent<Epistle>();
		base.OnRegister();
		RegisterSoul(view);
	}
}
