/// <summary>
/// Signal type carrying a single FighterNames value to its listeners.
/// </summary>
public class FighterInstallerSignal : Signal<FighterNames> { }
