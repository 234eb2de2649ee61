/// <summary>
/// Argument-free signal subclass; Constructor itself uses a plain Signal for this event.
/// </summary>
public class LoadTestEquipSceneSignal : Signal { }
