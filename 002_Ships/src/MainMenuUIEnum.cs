/// <summary>
/// Main menu actions, including OK and Cancel for both vertical and horizontal modals.
/// </summary>
public enum MainMenuUIEnum
{
    NewGame,
    ResumeGame,
    Settings,
    Gallery,
    Credits,
    Exit,
    VerticalModalOk,
    VerticalModalCancel,
    HorizontalModalOk,
    HorizontalModalCancel,
    Tutorial,
    Characters
}
