/*
 * Start button handler that moves the ship to the chosen point, spends fuel, and records the wave
 * and weather for the next combat. It then saves and, when fuel allows, opens the load screen
 * before loading the constructor scene.
 */
using System.Collections;
using UnityEngine;

public class RogueliteStartButtonMediator : Mediator
{
	// Variables
	protected RogueliteStartButtonView view;
	
	// Protected Methods
	protected void Awake()
	{
		this.SetComponent(ref this.view);
		this.view.button.onClick.AddListener(OnLoadConstructor);
	}

	// Event Handlers
	private void OnLoadConstructor()
	{
		Debug.Log(GetType ()+ ": OnLoadConstructor");
		RogueliteData data = Common.manager.SaveManager.LoadRogueliteData();
		Roguelite.MoveToPointSignal.Dispatch(view.idPoint);
		// Fuel is spent and saved even if it goes negative, but the scene loads only when at least
		// 0 remains. For example, fuel 3 with consumption 5 leaves -2, and no load follows.
		data.fuel -= data.consumptionFuel;
		data.waveID = view.wave;
		data.restartCount = 0;
		data.startFuelCombat = data.fuel;
		Common.manager.SaveManager.LoadCurrentCombatData().weatherConditions = view.weatherCondition;
		Common.manager.SaveManager.LoadCurrentCombatData().shouldGenerateNew = true;
		Common.manager.SaveManager.SaveRogueliteData(data);
		GlobalSaveAction.save(Screens.Constructor);
		if(data.fuel >= 0)
		StartCoroutine(ViewLoadScreen());
	}
	
	IEnumerator ViewLoadScreen() {
		Menu<LoadScreen>.Open ();
		// The one-second wait gives the load screen time to appear before the scene change is
		// signalled.
		yield return new WaitForSeconds (1f);
		Common.LoadConstructorSceneSignal.Dispatch();
	}
}
