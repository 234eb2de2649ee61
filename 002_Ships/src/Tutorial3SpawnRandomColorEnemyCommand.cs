/*
 * Spawns four extra enemies with random colors during a tutorial step, then makes the last four
 * formation entries sturdy and ends the step. Execute caches the formation and starts the
 * coroutine. The coroutine finds the first purple enemy and picks one of two mirrored spawn
 * layouts from its x position. CreateEnemy handles each spawn by playing a spawn effect and
 * dispatching a creation request. One second later the last four formation entries get 1000 max
 * and current HP; after another second the command signals its end and destroys itself.
 */
using System;
using System.Collections;
using Ships;
using static Ships.EnemyMovement;
using UnityEngine;

public class Tutorial3SpawnRandomColorEnemyCommand : TutorialCommand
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
		// Defers the search to the end of the current frame, after Execute has returned.
		yield return new WaitForEndOfFrame();
		Enemy enemy = null;
		foreach(Enemy e in enemyFormation.enemies)
		{
			// Only the first purple enemy found is used; if there is none, nothing spawns, but the
			// HP loop below still runs.
			if(e.shipColor == EnemyColor.purple)
			{
				enemy = e;
				break;
			}
		}
		if(enemy != null)
		{
			// Exact float comparison: a purple enemy at x = -1.2 gets three spawns in the x = -3.6
			// column plus one at (1.2, 2.9); any other x gets the mirrored layout.
			if(enemy.transform.position.x == -1.2f)
			{
				// Random.Range with int arguments excludes the upper bound, so each color is one
				// of the enum values 0 to 3.
				CreateEnemy(new Vector3(-3.6f, 6.9f, 0), (EnemyColor)UnityEngine.Random.Range(0, 4));
				CreateEnemy(new Vector3(-3.6f, 4.9f, 0), (EnemyColor)UnityEngine.Random.Range(0, 4));
				CreateEnemy(new Vector3(-3.6f, 2.9f, 0), (EnemyColor)UnityEngine.Random.Range(0, 4));
				CreateEnemy(new Vector3(1.2f, 2.9f, 0), (EnemyColor)UnityEngine.Random.Range(0, 4));
			}
			else
			{
                CreateEnemy(new Vector3(3.6f, 6.9f, 0), (EnemyColor)UnityEngine.Random.Range(0, 4));
                CreateEnemy(new Vector3(3.6f, 4.9f, 0), (EnemyColor)UnityEngine.Random.Range(0, 4));
                CreateEnemy(new Vector3(3.6f, 2.9f, 0), (EnemyColor)UnityEngine.Random.Range(0, 4));
                CreateEnemy(new Vector3(-1.2f, 2.9f, 0), (EnemyColor)UnityEngine.Random.Range(0, 4));
			}
		}
		yield return new WaitForSeconds(1);
		// Starts at Count - 4, so with 9 enemies it touches indices 5 to 8; the formation needs at
		// least four entries.
		for (int i = enemyFormation.enemies.Count-4; i < enemyFormation.enemies.Count; i++)
		{
			enemyFormation.enemies[i].GetComponent<HealthPoint>().setMaxHP.Invoke(1000);
			enemyFormation.enemies[i].GetComponent<HealthPoint>().setHP.Invoke(1000);
		}
		yield return new WaitForSeconds(1f);
		EndUseCommandSignal.Dispatch(this);
		Destroy(this);
	}

	/// <summary>
	/// The spawn effect starts at the same position the enemy is requested at, and the callback
	/// passed for the new enemy does nothing.
	/// </summary>
	private void CreateEnemy(Vector3 pos, EnemyColor color)
	{
		Effect effect = new Effect(Combat.Manager._settings.effectManager.manager.GetEffectByName("SpawnEnemy", EffectManager.EffectHolder.Enemy));
		effect.StartEffect(pos, 0);
		PoolEnemyVO vo = new PoolEnemyVO(Combat.Manager.dronesShips.enemies[17], pos, transform.rotation, 0, color, (enemy) => { }, null, null, null, null);
		Combat.CreateEnemySignal.Dispatch(vo);
	}
}
