/// <summary>
/// Fetches the Penance view before registration, which reads its settings.
/// </summary>
public class PenanceMediator : BasePenanceMediator
{
	public override void OnRegister()
	{
		view = GetComponent<Penance>();
		base.OnRegister();
		RegisterSoul();
	}
}
