/*
 * Moves the first two formation enemies to fixed local positions, making the first blue and the
 * second green. It then ends the step at once, with no delay. The formation needs at least two
 * entries.
 */
using System.Collections;
using Ships;
using UnityEngine;

public class Tutorial5SetEnemyCommand : TutorialCommand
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
		SetEnemy(enemyFormation.enemies[0], new Vector3(-0.4f, 0.9f, 0), EnemyColor.blue);
		SetEnemy(enemyFormation.enemies[1], new Vector3(2, 0.9f, 0), EnemyColor.green);
		EndUseCommandSignal.Dispatch(this);
		Destroy(this);
	}

	private void SetEnemy(Enemy enemy, Vector3 pos, EnemyColor color)
	{
		enemy.transform.localPosition = pos;
		enemy.setNewCrystal.Invoke(color);
	}
}
