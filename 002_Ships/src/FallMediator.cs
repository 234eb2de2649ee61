/// <summary>
/// Fetches the Fall view before registration, which reads its settings.
/// </summary>
public class FallMediator : BaseFallMediator
{
	public override void OnRegister()
	{
		view = GetComponent<Fall>();
		base.OnRegister();
		RegisterSoul();
	}
}
