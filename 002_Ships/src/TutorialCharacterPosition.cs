/// <summary>
/// A tutorial command whose Execute performs no action.
/// </summary>
public class TutorialCharacterPosition : TutorialCommand
{
    public override void Execute()
    {
        
    }
}
