/*
 * Lets the player move and shoot until the color-change count reaches the formation size, then
 * locks the ship again and ends the step. On each enemy the coroutine subscribes OnSetColor to
 * that enemy's crystal signal, plus a second listener that removes OnSetColor when that enemy's
 * color changes. The wait compares the shared counter with the list's Count.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Ships;
using static Ships.EnemyMovement;
using UnityEngine;

public class Tutorial4ChangeColorEnemyCommand : TutorialCommand
{
	private EnemyFormationView enemyFormation;
	private Ship ship;
	private int currentCount;

	public override void Execute()
	{
		base.Execute();
		enemyFormation = FindObjectOfType<EnemyFormationView>();
		ship = FindObjectOfType<Ship>();
		StartCoroutine(SetColor());
	}

	private IEnumerator SetColor()
	{
		yield return new WaitForEndOfFrame();
		var enemies = enemyFormation.enemies;
		// Reset so counting starts from zero for this run.
		currentCount = 0;
		foreach (var enemy in enemies)
		{
			enemy.SetNewCrystalSignal.AddListener(OnSetColor);
			enemy.SetNewCrystalSignal.AddListener((color) =>
			{
				enemy.SetNewCrystalSignal.RemoveListener(OnSetColor);
			});
		}
		ship.blockMovementController = false;
		ship.blockAttackController = false;
		// Finishes once the counter reaches the number of enemies; with 5 enemies, 5 counted
		// changes are needed.
		yield return new WaitWhile(() => currentCount < enemies.Count);
		foreach (var enemy in enemies)
		{
			enemy.SetNewCrystalSignal.RemoveListener(OnSetColor);
		}
		ship.blockMovementController = true;
		ship.blockAttackController = true;
		yield return new WaitForSeconds(1);
		EndUseCommandSignal.Dispatch(this);
		Destroy(this);
	}

	private void OnSetColor(EnemyColor obj)
	{
		currentCount++;
	}
}
