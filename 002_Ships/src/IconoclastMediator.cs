/// <summary>
/// Fetches the Iconoclast view before registration, which reads its settings.
/// </summary>
public class IconoclastMediator : BaseIconoclastMediator
{
	public override void OnRegister()
	{
		view = GetComponent<Iconoclast>();
		base.OnRegister();
		RegisterSoul();
	}
}
