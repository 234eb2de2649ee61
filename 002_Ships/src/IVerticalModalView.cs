/// <summary>
/// The vertical modal panel as the main menu registers it (MainMenu._Init).
/// </summary>
public interface IVerticalModalView
{
}
