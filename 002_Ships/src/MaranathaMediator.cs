/// <summary>
/// Fetches the Maranatha view before registration, which reads its settings.
/// </summary>
public class MaranathaMediator : BaseMaranathaMediator
{
	public override void OnRegister()
	{
		view = GetComponent<Maranatha>();
		base.OnRegister();
		RegisterSoul();
	}
}
