/*
 * Event panel view whose Show and Hide switch the panel along with the manager's blocking flags,
 * so the map ignores clicks, zoom and drag while the panel is open. Adding buttons is left to the
 * listeners of AddButtonsSignal.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RogueliteEventPanelView : View<RogueliteEventPanelMediator>
{
	// Variables
	public List<RogueliteEventButtonView> buttons = new List<RogueliteEventButtonView>();
	public Transform content;
	public RogueliteEventButtonView buttonPrefab;
	public NewLocaledText text;
	public Button button;
	public Scrollbar scrollbarText;
	public Signal AddButtonsSignal = new Signal();

	// Public Methods
	public void SetButtons ()
	{
		AddButtonsSignal.Dispatch ();	
	}

	public void Show()
	{
		// overUI makes RogueliteZoomController.Update return at once, and blockPoints makes points
		// ignore clicks.
		Roguelite.Manager.zoomController.overUI = true;
		Roguelite.Manager.blockPoints = true;
		this.gameObject.SetActive (true);
	}
	public void Hide()
	{
		Roguelite.Manager.zoomController.overUI = false;
		Roguelite.Manager.blockPoints = false;
		this.gameObject.SetActive (false);
	}
}
