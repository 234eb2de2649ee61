/// <summary>
/// Signal type carrying only a ShieldNames value, with no slot flag.
/// </summary>
public class ShieldInstallerSignal : Signal<ShieldNames> { }
