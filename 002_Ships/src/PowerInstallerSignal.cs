/// <summary>
/// Signal type carrying a gun name and a first-slot flag.
/// </summary>
public class PowerInstallerSignal : Signal<GunNames, bool> { }
