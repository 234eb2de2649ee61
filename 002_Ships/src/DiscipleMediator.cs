/// <summary>
/// Fetches the Disciple view, then registers it through the shared lifecycle.
/// </summary>
public class DiscipleMediator : BaseDiscipleMediator
{
	public override void OnRegister()
	{
		view = GetComponent<Disciple>();
		base.OnRegister();
		RegisterSoul();
	}
}
