/*
 * Places the first five formation enemies at fixed local positions with fixed crystal colors.
 * After one second it sets every formation enemy to 1000 max and current HP and ends the step.
 * SetEnemy moves an enemy and invokes its crystal-color setter. The formation must hold at least
 * five entries.
 */
using System.Collections;
using Ships;
using UnityEngine;

public class Tutorial4SetEnemyCommand : TutorialCommand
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
		SetEnemy(enemyFormation.enemies[0], new Vector3(-3f, -4, 0), EnemyColor.red);
		SetEnemy(enemyFormation.enemies[1], new Vector3(3f, -4, 0), EnemyColor.blue);
		SetEnemy(enemyFormation.enemies[2], new Vector3(-3f, -1.5f, 0), EnemyColor.yellow);
		SetEnemy(enemyFormation.enemies[3], new Vector3(0f, -1.5f, 0), EnemyColor.green);
		SetEnemy(enemyFormation.enemies[4], new Vector3(3f, -1.5f, 0), EnemyColor.red);
		yield return new WaitForSeconds(1);
		// This loop covers every formation enemy, not only the five placed above.
		for (int i = 0; i < enemyFormation.enemies.Count; i++)
		{
			enemyFormation.enemies[i].GetComponent<HealthPoint>().setMaxHP.Invoke(1000);
			enemyFormation.enemies[i].GetComponent<HealthPoint>().setHP.Invoke(1000);
		}
		EndUseCommandSignal.Dispatch(this);
		Destroy(this);
	}

	private void SetEnemy(Enemy enemy, Vector3 pos, EnemyColor color)
	{
		enemy.transform.localPosition = pos;
		enemy.setNewCrystal.Invoke(color);
	}
}
