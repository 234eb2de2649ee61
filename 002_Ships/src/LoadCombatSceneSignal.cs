/// <summary>
/// Signal subclass with no arguments and no added members.
/// </summary>
public class LoadCombatSceneSignal : Signal { }
