/*
 * While the act is active, picks a random drone enemy every reloadTime seconds and spawns it at a
 * random on-screen point, with a spawn effect there. StartRegister loads the settings and adds
 * flat changers to the Energy and Spirit stats. OnStart and OnReuse each start the spawn loop,
 * which reads the settings loaded by StartRegister.
 */
using System.Collections;
using RoleSystem;
using Ships;
using Acts;
using static Ships.EffectManager;
using UnityEngine;
using Random = UnityEngine.Random;

public class BaseEnemyNumberOneMediator : BaseActMediator
{
	protected EnemyNumberOne enemyNumberOne;

	protected override void OnStart()
	{
		enemyNumberOne.effect = Combat.Manager._settings.effectManager.manager.GetEffectByName("SpawnEnemy", EffectHolder.Enemy);
		// Each call starts a separate endless loop that only ends when the coroutine's host stops.
		enemyNumberOne.StartCoroutine(SpawnEnemy());
	}

	protected override void OnReuse()
	{
		base.OnReuse();
		// Starts a new spawn loop on reuse.
		enemyNumberOne.StartCoroutine(SpawnEnemy());
	}

	protected override void StartRegister()
	{
		base.StartRegister();
		enemyNumberOne.settings = Common.manager.constantSetupScriptable.actsSettings.enemyNumberOneSettings;
		// The additionalArmor setting is added on top of the Energy stat.
		enemyNumberOne.roleSystem.ShipStats[RoleSystemInstance.CalculatedStats.Energy.ToString()].AddChangerOnTop(new StatChanger(enemyNumberOne.settings.additionalArmor));
		enemyNumberOne.roleSystem.ShipStats[RoleSystemInstance.CalculatedStats.Spirit.ToString()].AddChangerOnTop(new StatChanger(enemyNumberOne.settings.additionlSpirit));
	}

	private IEnumerator SpawnEnemy()
	{
		while (true)
		{
			yield return new WaitForSeconds(enemyNumberOne.settings.reloadTime);
			// Random.Range on ints excludes its upper bound, so the count itself is never picked.
			int enemiesCount = Random.Range(0, Combat.Manager.dronesShips.enemies.Count);
			CreateEnemy(RandomPosition(), enemiesCount);
		}
	}

	private Vector3 RandomPosition()
	{
		// x falls between 10% and 90% of the screen width and y between 25% and 90% of the height.
		// The cast to Vector2 drops the camera-depth z, so the point lies at z 0.
		return (Vector2)Camera.main.ScreenToWorldPoint(new Vector3(Random.Range(Screen.width * 0.1f, Screen.width * 0.9f), 
															Random.Range(Screen.height * 0.25f, Screen.height * 0.9f)));
	}

	private void CreateEnemy(Vector3 pos, int enemiesCount)
	{
		var enemyEffect = new Effect(enemyNumberOne.effect);
		enemyEffect.StartEffect(pos);
		// A drone named "Temperance" is swapped for a neighbouring index: index 3 becomes 2, and
		// index 0 becomes 1.
		if (Combat.Manager.dronesShips.enemies[enemiesCount].name == "Temperance")
		{
			if (enemiesCount > 0) enemiesCount--;
			else enemiesCount++;
		}
		PoolEnemyVO poolVo = new PoolEnemyVO(Combat.Manager.dronesShips.enemies[enemiesCount], pos, transform.rotation, 100, (en) => { });
		Combat.CreateEnemySignal.Dispatch( poolVo );
	}
}
