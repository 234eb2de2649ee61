/*
 * Wires the gallery popup's return button to a click sound and to leaving the gallery for the main
 * menu; releasing the menu action does the same.
 */
using UnityEngine;
using UnityEngine.UI;

public class GalleryMediator : BasePopupMediator {
	private GalleryView view;

	public void Start () {
		view = GetComponent<GalleryView>();
		
		view.returnBtn.onClick.AddListener(OnAudioButtonClick);
		
		view.returnBtn.onClick.AddListener(Return);
		Common.TickUpdateSignal.AddListener(OnTick);
		view.returnBtn.Select();
	}

	public void Destroy()
	{
		view.returnBtn.onClick.RemoveListener(OnAudioButtonClick);
		view.returnBtn.onClick.RemoveListener(Return);
	}

	private void Return()
	{
		Menu<GalleryScreen>.CloseAll();
		Menu<MainMenuScreen>.Open();
	}

	void OnTick()
	{
		if (view.gameObject.activeSelf)
		{
			if (Common.manager.controls.controlActions.menu.WasReleased)
			{
				// The menu-action path saves gallery data before leaving, which the return
				// button's listeners here do not do.
				GlobalSaveAction.save.Invoke(Screens.Gallery);
				Return();
			}
		}
	}
}
