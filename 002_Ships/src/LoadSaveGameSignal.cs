/// <summary>
/// Empty Signal subclass that adds no members of its own.
/// </summary>
public class LoadSaveGameSignal : Signal
{
}
