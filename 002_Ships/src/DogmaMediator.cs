/// <summary>
/// Sets dogma from the Dogma component, then registers through the base lifecycle.
/// </summary>
public class DogmaMediator : BaseDogmaMediator
{
	public override void OnRegister()
	{
		dogma = GetComponent<Dogma>();
		base.OnRegister();
		RegisterSoul();
	}
}
