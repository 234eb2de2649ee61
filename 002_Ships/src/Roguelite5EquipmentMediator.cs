/*
 * Adds a StatChanger(0.33, true) to Damage while the game runs at triple speed. OnActivate stores
 * the changer and role system on the view and subscribes to TripleSpeed. Each signal then adds or
 * removes the same changer by the current timeScale.
 */
using Ships;
using UnityEngine;
using RoleSystem;

public class Roguelite5EquipmentMediator : Mediator
{
	private Five view;

	private void Start()
	{
		SetComponent(
			ref view
		);
		view.ActivateSignal.AddListener(OnActivate);
		view.isSetUp = true;
	}

	private void OnActivate()
	{
        view.changer = new StatChanger(0.33f, true);
		view.roleSystemInstance = view.GetComponent<RoleSystem.RoleSystemInstance>();
		Combat.TripleSpeed.AddListener(OnTripleSpeed);
	}

	private void OnTripleSpeed()
	{
		// At 1.5 the changer is removed and at 3 it is added; any other time scale leaves it
		// unchanged.
		if (Time.timeScale == 1.5f)
		{
			view.roleSystemInstance.ShipStats[RoleSystem.RoleSystemInstance.CalculatedStats.Damage.ToString()]
				.RemoveChanger(view.changer);
			return;
		}

		if (Time.timeScale == 3)
		{
			view.roleSystemInstance.ShipStats[RoleSystem.RoleSystemInstance.CalculatedStats.Damage.ToString()]
				.AddChanger(view.changer);
		}
	}
}
