/*
 * Wires the main menu buttons to their actions in Start and unwires them in OnDestroy. Each entry
 * in MainMenu.Manager.Buttons gets a hover sound, a click sound and a handler chosen by its type.
 * Handlers either dispatch MainMenu signals, whose commands were bound in MainMenu.Awake, or open
 * a menu screen directly. The mediator also shows the application version and closes both modal
 * panels when Escape is pressed.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class MainMenuManagerMediator : BasePopupMediator
{
    /// <summary>
    /// Sibling view component, fetched in Start. The version label and the Escape check both read
    /// it.
    /// </summary>
    private MainMenuManagerView view;

    public void Start()
    {
        view = GetComponent<MainMenuManagerView>();
        RegisterButtons();
        view.versionText.text = "v" + Application.version;
        // OnEscButton polls input on every tick of this shared signal, so OnDestroy must remove it
        // to stop the signal from calling a destroyed mediator.
        Common.TickUpdateSignal.AddListener(OnEscButton);

    }

    private void OnEscButton()
    {
        // Reacts only while the menu view is active, and hides both modal panels by deactivating
        // their objects directly.
        if(Input.GetKeyDown(KeyCode.Escape) && view.gameObject.activeSelf)
        {
            Common.manager.verticalModalPanelView.gameObject.SetActive(false);
            Common.manager.horizontalModalPanelView.gameObject.SetActive(false);
        }
    }

    public void OnDestroy()
    {
        RemoveButtons();
        Common.TickUpdateSignal.RemoveListener(OnEscButton);
    }

    private void RegisterButtons()
    {
        // Needs MainMenu's instance to be set, which MainMenu.Awake does. A button type with no
        // case here gets only the sounds.
        foreach(MainMenuUIButtons elem in MainMenu.Manager.Buttons)
            {
            AddPointerEnterEventSound(elem.button.gameObject);
            // The click sound is added before the type handler, so it plays first when the button
            // is pressed.
            elem.button.onClick.AddListener(OnAudioButtonClick);
            switch (elem.type)
            {
                case MainMenuUIEnum.NewGame:
                    elem.button.onClick.AddListener(NewGame);
                    break;
                case MainMenuUIEnum.ResumeGame:
                    elem.button.onClick.AddListener(LoadSaveGame);
                    break;
                case MainMenuUIEnum.Settings:
                    elem.button.onClick.AddListener(LoadSettings);
                    break;
                case MainMenuUIEnum.Gallery:
                    elem.button.onClick.AddListener(LoadGallery);
                    break;
                case MainMenuUIEnum.Credits:
                    elem.button.onClick.AddListener(LoadCredits);
                    break;
                case MainMenuUIEnum.Exit:
                    elem.button.onClick.AddListener(ExitGame);
                    break;
                case MainMenuUIEnum.Tutorial:
                    elem.button.onClick.AddListener(LoadTutorial);
                    break;
                case MainMenuUIEnum.Characters:
                    elem.button.onClick.AddListener(LoadCharacters);
                    break;
            }
        }
      
        MainMenu.Manager.discordBtn.onClick.AddListener(OnDiscrodClick);
        MainMenu.Manager.youtubeBtn.onClick.AddListener(OnYoutubeClick);
    }

    /// <summary>
    /// Removes the click listeners that RegisterButtons added. Method-group delegates are matched
    /// by target and method, so this switch must mirror the one in RegisterButtons.
    /// </summary>
    private void RemoveButtons()
    {
        foreach (MainMenuUIButtons elem in MainMenu.Manager.Buttons)
        {
            elem.button.onClick.RemoveListener(OnAudioButtonClick);
            switch (elem.type)
            {
                case MainMenuUIEnum.NewGame:
                    elem.button.onClick.RemoveListener(NewGame);
                    break;
                case MainMenuUIEnum.ResumeGame:
                    elem.button.onClick.RemoveListener(LoadSaveGame);
                    break;
                case MainMenuUIEnum.Settings:
                    elem.button.onClick.RemoveListener(LoadSettings);
                    break;
                case MainMenuUIEnum.Gallery:
                    elem.button.onClick.RemoveListener(LoadGallery);
                    break;
                case MainMenuUIEnum.Credits:
                    elem.button.onClick.RemoveListener(LoadCredits);
                    break;
                case MainMenuUIEnum.Exit:
                    elem.button.onClick.RemoveListener(ExitGame);
                    break;
                case MainMenuUIEnum.Tutorial:
                    elem.button.onClick.RemoveListener(LoadTutorial);
                    break;
                case MainMenuUIEnum.Characters:
                    elem.button.onClick.RemoveListener(LoadCharacters);
                    break;
            }
        }

        MainMenu.Manager.discordBtn.onClick.RemoveListener(OnDiscrodClick);
        MainMenu.Manager.youtubeBtn.onClick.RemoveListener(OnYoutubeClick);
    }

    private void LoadSettings()
    {
        Menu<SettingsScreen>.Open();
    }

    /// <summary>
    /// NewGame, LoadSaveGame and ExitGame go through MainMenu signals, while the screen openers
    /// call Menu&lt;T&gt;.Open directly.
    /// </summary>
    private void NewGame()
    {

        MainMenu.NewGameSignal.Dispatch();
    }

    private void LoadSaveGame()
    {
        MainMenu.LoadSaveGameSignal.Dispatch();
    }

    private void LoadGallery()
    {
        Menu<GalleryScreen>.Open();
    }

    private void LoadCredits()
    {
        Menu<CreditsScreen>.Open();
    }

    private void ExitGame()
    {
        MainMenu.ExitGameSignal.Dispatch();
    }

    private void LoadTutorial()
    {
        Menu<TutorialScreen>.Open();
    }

    private void LoadCharacters()
    {
        Menu<CharactersScreen>.Open();
    }

    /// <summary>
    /// Opens a fixed external link in the system browser.
    /// </summary>
    private void OnDiscrodClick()
    {
        Application.OpenURL("https://discord.gg/example");
    }

    private void OnYoutubeClick()
    {
        Application.OpenURL("https://www.youtube.com/channel/example-channel");
    }


}
