/// <summary>
/// Fetches the Humility view before registration, which reads its settings.
/// </summary>
public class HumilityMediator : BaseHumilityMediator
{
	public override void OnRegister()
	{
		view = GetComponent<Humility>();
		base.OnRegister();
		RegisterSoul();
	}
}
