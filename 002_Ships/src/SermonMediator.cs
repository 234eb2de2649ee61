/// <summary>
/// Fetches Sermon before base registration, then registers it as a dominion.
/// </summary>
public class SermonMediator : BaseSermonMediator
{
    public override void OnRegister()
    {
        sermon = GetComponent<Sermon>();
        base.OnRegister();
        RegisterDominion(sermon);
    }
}
