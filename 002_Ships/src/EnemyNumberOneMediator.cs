/*
 * Fetches the EnemyNumberOne component, runs base registration, then registers the act.
 */
using UnityEngine;
using Acts;

public class EnemyNumberOneMediator : BaseEnemyNumberOneMediator
{
	public override void OnRegister()
	{
		enemyNumberOne = GetComponent<EnemyNumberOne>();
		base.OnRegister();
		RegisterAct(enemyNumberOne);
	}
}
