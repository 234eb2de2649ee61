/// <summary>
/// Game modes, with Null first so it is the default value.
/// </summary>
public enum GameMode
{
    Null,
    Story,
    Adventure,
    Trial
}
