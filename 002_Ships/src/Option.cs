/// <summary>
/// On/off switch stored as a short; ON is 0.
/// </summary>
public enum Option : short
{
    ON,
    OFF
}
