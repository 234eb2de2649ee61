/// <summary>
/// Fetches the Martyr view before registration, which reads its health.
/// </summary>
public class MartyrMediator : BaseMartyrMediator
{
	public override void OnRegister()
	{
		view = GetComponent<Martyr>();
		base.OnRegister();
		RegisterSoul();
	}
}
