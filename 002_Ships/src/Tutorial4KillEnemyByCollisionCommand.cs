/*
 * Lets the player move and waits until any one enemy in the formation raises its destroy signal.
 * During the wait, a listener added with AddListenerTop to the player-damage signal rewrites each
 * incoming hit to current HP minus one and sets it to ignore armor. Both subscriptions are removed
 * before movement is locked and the step ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Ships;

public class Tutorial4KillEnemyByCollisionCommand : TutorialCommand
{
	private EnemyFormationView enemyFormation;
	private Ship ship;
	private bool isDestroyEnemy;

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
		isDestroyEnemy = false;
		var enemies = enemyFormation.enemies;
		foreach(var enemy in enemies)
		{
			enemy.DestroySignal.AddListener(OnDestroyEnemy);
		}
		ship.blockMovementController = false;
        Combat.Manager.damageManager.playerTakenDamageSignal.AddListenerTop(OnTakeDamage);
		yield return new WaitWhile(()=> isDestroyEnemy == false);
		Combat.Manager.damageManager.playerTakenDamageSignal.RemoveListener(OnTakeDamage);
		foreach(var enemy in enemies)
		{
			enemy.DestroySignal.RemoveListener(OnDestroyEnemy);
		}
		ship.blockMovementController = true;
		yield return new WaitForSeconds(1);
		EndUseCommandSignal.Dispatch(this);
		Destroy(this);
	}

    private void OnTakeDamage(TakeDamageVO obj)
    {
		// Damage is set to current HP minus one: with 40 HP the hit is set to 39.
		obj.damage = ship.GetComponent<Ships.HealthPoint>()._healthPoints - 1;
		obj.ignoreArmor = true;
    }

	private void OnDestroyEnemy()
	{
		// A single destroy event is enough to end the wait.
		isDestroyEnemy = true;
	}
}
