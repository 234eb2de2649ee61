/*
 * Once started, each blast hit on an enemy rolls a chance to explode a normal enemy outright or to
 * deal a boss 15% of its maximum health.
 */
using UnityEngine;
using Acts;
using static Combat;
using Ships;

public class BaseTerminalPowerMediator : BaseActMediator
{
	protected TerminalPower terminalPower;

	protected virtual void RegisterAct(TerminalPower view)
	{
		terminalPower = view;
		base.RegisterAct(view);
	}

	protected override void OnStart()
	{
		terminalPower.settings = Common.manager.constantSetupScriptable.actsSettings.terminalPower;
		Manager.enemyFormationView.blastDamage += BlastDamage;
	}

	private void BlastDamage(GameObject enemy, float damage)
	{
		// The base chance grows by a percentage of itself for each point of the chosen stat: base
		// 0.1, percent 0.05 and stat 4 give 0.1 + 0.1 × 0.05 × 4 = 0.12.
		float chance = terminalPower.settings.chanceDestroy +
		               terminalPower.settings.chanceDestroy * terminalPower.settings.additionalChancePercent *
		               terminalPower.roleSystem.GetStat(terminalPower.settings.additionalChanceStat);
		// Random.value lies in [0, 1], so a chance of 1 or more always succeeds and a chance of 0
		// or less never does.
		if (Random.value < chance)
		{
			if (!enemy.GetComponent<BossView>())
				Manager.enemyFormationView.exploseEnemy(enemy.GetComponent<Enemy>());
			else
				enemy.GetComponent<BossView>()
					.TakeDamage(new TakeDamageVO(terminalPower.ship.gameObject, enemy,
						enemy.GetComponent<HealthPoint>().maxHeathPoints * 0.15f));
		}
	}
}
