/*
 * Tutorial menu screen that goes back to the main menu, closing all menus first, when its button
 * is pressed or when the menu control is released while the screen is active. A static property
 * exposes its serialized tutorial panel through the singleton instance.
 */
using UnityEngine;
using UnityEngine.UI;
using ZUIP.Singletons;
using InControl;
	
public class TutorialScreen : Menu<TutorialScreen> 
{
	#region Serialized attributes
	
	[SerializeField] Button _mainMenuBtn;
	
	[SerializeField] private TutorialPanelInMainMenuView _tutorialPanelInMainMenuView;

	public static TutorialPanelInMainMenuView TutorialPanelInMainMenuView
	{
		get { return Instance._tutorialPanelInMainMenuView; }
	}
    #endregion
    #region Unity lifecycle
    protected override void Awake()
	{
        base.Awake ();
        _mainMenuBtn.onClick.AddListener(OpenMainMenu);
    }
    #endregion
    
    void OpenMainMenu()
	{
		CloseAll();
		Menu<MainMenuScreen>.Open();
	}
	
	void Update()
	{
		if (gameObject.activeSelf)
		{
			if (Common.manager.controls.controlActions.menu.WasReleased) OpenMainMenu();
		}
	}
}
