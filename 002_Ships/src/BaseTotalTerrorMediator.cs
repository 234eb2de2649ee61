/*
 * Tracks enemies whose health fraction is at or below a threshold and, once per second,
 * regenerates the ship's energy in proportion to how many are tracked. StartRegister adds a HUD
 * component that shows the count. OnStart subscribes to enemy damage, reads the settings, raises
 * the threshold by the Pride stat and starts the RestoreHP loop; OnReuse starts it again. The
 * enemiesForRestoreHealth dictionary is shared: the damage handler adds and removes entries, and
 * the loop prunes entries that are gone, inactive or healed above the threshold.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Acts;
using static Combat;
using RoleSystem;
using Ships;
using UnityEngine;
using UnityEngine.UI;

public class BaseTotalTerrorMediator : BaseActMediator
{
	protected TotalTerror totalTerror;

	protected virtual void RegisterAct(TotalTerror view)
	{
		totalTerror = view;
		base.RegisterAct(view);
	}

	protected override void StartRegister()
	{
		base.StartRegister();
		GameObject hudComponent = FindObjectOfType<HUDManager>().AddBuffOrDebuffComponent(HUDManager.BuffsAndDebuffsComponents.TotalTerrorHeal);
		totalTerror.healHUD = hudComponent;
		totalTerror.hudCount = hudComponent.GetComponentInChildren<Text>();
		totalTerror.hudCount.text = "0";
	}

	protected override void OnStart()
	{
		Manager.enemyFormationView.TakeDamageSignal.AddListener(CheckForStructurePercentage);
		totalTerror.energy = GetComponent<Energy>();
		totalTerror.enemiesForRestoreHealth = new Dictionary<HealthPoint, Effect>();
		ActsSettings.TotalTerrorSettings settings = Common.manager.constantSetupScriptable.actsSettings.totalTerror;
		totalTerror.lastHealthForBuff = settings.lastHPForBuff;
		totalTerror.restoreEnergyPerEnemy = settings.healedEnergyPerEnemy;
		int additionalPoints = Mathf.RoundToInt(totalTerror.roleSystem.ShipStats[RoleSystemInstance.PrimaryStats.Pride.ToString()]._value);
		// Each rounded Pride point adds 10% of the base threshold: base 0.3 with Pride 2 gives 0.3
		// + 0.3 × 0.1 × 2 = 0.36.
		totalTerror.lastHealthForBuff += settings.lastHPForBuff * 0.1f * additionalPoints;
		StartCoroutine(RestoreHP());
	}

	protected override void OnReuse()
	{
		base.OnReuse();
		StartCoroutine(RestoreHP());
	}
	
	private void CheckForStructurePercentage(TakeDamageVO vo)
	{
		if (!vo.taker || !vo.taker.activeSelf)
			return;
		HealthPoint enemy = vo.taker.GetComponent<HealthPoint>();
		// An untracked enemy gets a permanent effect when it is first at or below the threshold; a
		// tracked one is dropped once it is above it.
		if (enemy && !totalTerror.enemiesForRestoreHealth.ContainsKey(enemy))
		{
			if (IsHpLess(enemy))
			{
				PermanentEffect playingEffect = new PermanentEffect(Manager._settings.effectManager.manager.GetEffectByName("TotalTerrorBuffed", EffectManager.EffectHolder.Enemy));
				playingEffect.StartEffect(vo.taker.transform.position, vo.taker.transform);
				totalTerror.enemiesForRestoreHealth.Add(enemy, playingEffect);
			}
		}
		else if (enemy && totalTerror.enemiesForRestoreHealth.ContainsKey(enemy) && enemy._healthPoints / enemy.maxHeathPoints > totalTerror.lastHealthForBuff)
		{
			totalTerror.enemiesForRestoreHealth[enemy].StopEffect();
			totalTerror.enemiesForRestoreHealth.Remove(enemy);
		}
		// The flag is cleared for every active taker, whether or not the enemy is tracked.
		vo.fire = false;
	}

	private IEnumerator RestoreHP()
	{
		while (true)
		{
			yield return new WaitForSeconds(1);
			List<HealthPoint> temp = new List<HealthPoint>();
			// Entries are gathered into a separate list first, because removing from the
			// dictionary while the lazy Where still enumerates it would throw.
			foreach (KeyValuePair<HealthPoint, Effect> hp in totalTerror.enemiesForRestoreHealth.Where(hp => hp.Key == null || !hp.Key.gameObject.activeSelf || !IsHpLess(hp.Key)))
			{
				if (hp.Value != null)
				{
					hp.Value.StopEffect();
				}
				temp.Add(hp.Key);
			}

			foreach (HealthPoint health in temp)
			{
				totalTerror.enemiesForRestoreHealth.Remove(health);
			}
			// Energy per tick is the count times the per-enemy amount: 3 tracked enemies at 2 each
			// give 6.
			float chargeEnergySum = totalTerror.enemiesForRestoreHealth.Count * totalTerror.restoreEnergyPerEnemy;
			totalTerror.energy.EnergyRegeneration(chargeEnergySum, false);
			if (chargeEnergySum > 0)
				totalTerror.healHUD.SetActive(true);
			else
				totalTerror.healHUD.SetActive(false);
			totalTerror.hudCount.text = totalTerror.enemiesForRestoreHealth.Count.ToString();

            // The achievement gets a stack on every one-second tick that has more than 10 tracked
            // enemies.
            if(totalTerror.enemiesForRestoreHealth.Count > 10)
            {
                Achievements.AchievementManager.Instance.AddStacksToAchievement("NERVE_WAR_ACH", 1);
            }

        }
	}
	
	private bool IsHpLess(HealthPoint hp)
	{
		return (hp._healthPoints / hp.maxHeathPoints) <= totalTerror.lastHealthForBuff;
	}
}
