/*
 * Spawns one enemy of random color at (0, 0.9) with a spawn effect. After one second it gives the
 * upper half of the formation list 1000 max and current HP, and it ends the step a second later.
 * CreateEnemy plays the effect and dispatches a creation request for the entry at index 1 of the
 * drone enemy list.
 */
using System;
using System.Collections;
using Ships;
using static Ships.EnemyMovement;
using UnityEngine;

public class Tutorial5CreateNewEnemyCommand : TutorialCommand
{
	private EnemyFormationView enemyFormation;

	public override void Execute()
	{
		base.Execute();
		enemyFormation = FindObjectOfType<EnemyFormationView>();
		StartCoroutine(SetColor());
	}

	private IEnumerator SetColor()
	{
		yield return new WaitForEndOfFrame();
		// Random.Range with int arguments yields 0 to 3 here.
		CreateEnemy(new Vector3(0f, 0.9f, 0), (EnemyColor)UnityEngine.Random.Range(0, 4));
		yield return new WaitForSeconds(1);
		for (int i = 0; i < enemyFormation.enemies.Count; i++)
		{
			// Integer division selects the second half: with 3 enemies, Count / 2 is 1, so indices
			// 1 and 2 are raised; with 2 enemies only index 1 is.
			if(i >= enemyFormation.enemies.Count/2)
			{
				enemyFormation.enemies[i].GetComponent<HealthPoint>().setMaxHP.Invoke(1000);
				enemyFormation.enemies[i].GetComponent<HealthPoint>().setHP.Invoke(1000);
			}
		}
		yield return new WaitForSeconds(1f);
		EndUseCommandSignal.Dispatch(this);
		Destroy(this);
	}

	private void CreateEnemy(Vector3 pos, EnemyColor color)
	{
		Effect effect = new Effect(Combat.Manager._settings.effectManager.manager.GetEffectByName("SpawnEnemy", EffectManager.EffectHolder.Enemy));
		effect.StartEffect(pos, 0);
		PoolEnemyVO vo = new PoolEnemyVO(Combat.Manager.dronesShips.enemies[1], pos, transform.rotation, 0, color, (enemy) => { }, null, null, null, null);
		Combat.CreateEnemySignal.Dispatch(vo);
	}
}
