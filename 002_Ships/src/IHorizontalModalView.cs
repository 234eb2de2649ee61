/// <summary>
/// The horizontal modal panel as the main menu registers it (MainMenu._Init).
/// </summary>
public interface IHorizontalModalView
{
}
