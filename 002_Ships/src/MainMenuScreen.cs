/// <summary>
/// Main menu screen that runs MainMenu.Init each time it is shown.
/// </summary>
public class MainMenuScreen : Menu<MainMenuScreen>
{
    public override void Show()
    {
        base.Show();

        MainMenu.Init();
    }
}
