/*
 * Holder filled in the inspector with the main menu's button list, modal panels, tutorial
 * settings, description panels and external link buttons, read elsewhere through MainMenu.Manager.
 * MainMenuUIButtons pairs a button with the type that selects its click handler.
 */
using InControl;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MainMenuManager : MonoBehaviour
{
    public List<MainMenuUIButtons> Buttons;
    public ModalPanelView verticalModalView;
    public ModalPanelView horizontalModalView;
    public TutorialSettings tutorialSettings;
    public MainMenuDescriptionPanelView descriptionPanel;

    public MainMenuDescriptionPanelView descriptionBigPanel;

    public Button youtubeBtn;
    public Button discordBtn;
}

[Serializable]
public class MainMenuUIButtons
{
    public string name;
    public Button button;
    public MainMenuUIEnum type;
}
