/// <summary>
/// Signal type carrying a tactic name and a first-slot flag.
/// </summary>
public class TacticInstallerSignal : Signal<TacticNames, bool> { }
