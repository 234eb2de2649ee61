/// <summary>
/// Menu singleton for the key bindings screen (ChangeControlKey rows, ControKeySetterController).
/// </summary>
public class ControlsScreen : Menu<ControlsScreen>
{
}
