/*
 * Wires up the wave info panel. SetPoint stores the chosen point id, and Move dispatches a move to
 * that point and replaces the move button with the start button.
 */
using UnityEngine;

public class RogueliteWaveInfoPanelMediator : Mediator
{
	// Variables
	private RogueliteWaveInfoPanelView view;
	
	// Private Methods
	private void Awake()
	{
		this.SetComponent(ref this.view);
		view.moveButton.onClick.AddListener(OnMove);
		view.SetPointSignal.AddListener(OnSetPoint);
	}

	// Event Handlers
	private void OnMove()
	{
		Debug.Log(GetType ()+ ": Move");
		Roguelite.MoveToPointSignal.Dispatch(view.idPoint);
		view.moveButton.gameObject.SetActive(false);
		view.startBtn.gameObject.SetActive(true);

	}
	private void OnSetPoint(int id)
	{
		view.idPoint = id;
	}
}
