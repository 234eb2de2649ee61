/// <summary>
/// Signal type carrying a spell name and a first-slot flag.
/// </summary>
public class SpellInstallerSignal : Signal<SpellNames, bool> { }
