/*
 * Runs the Penance soul. A cast raycasts straight up and debuffs the first enemy it hits,
 * multiplying that enemy's Damage stat for a time. While debuff coroutines run,
 * OnPlayerReflectDamage listens to both player damage signals and strikes every active debuffed
 * enemy for base soul damage. debuffedShips maps each debuffed enemy to the coroutine that ends
 * its debuff. A repeat hit restarts that coroutine instead of stacking, and inactive enemies are
 * dropped at the next reflection.
 */
using System.Collections;
using System.Collections.Generic;
using RoleSystem;
using Ships;
using Souls;
using UnityEngine;

public class BasePenanceMediator : BaseSoulMediator
{
	protected Penance view;
	protected override float baseSoulDamage => view.settings.baseDamage;

	protected virtual void RegisterSoul()
	{
		RegisterSoul(view);
	}

	protected override void AdditionalSettings(SoulsSettings settings)
	{
		view.settings = settings.penance;

		// The setting is added rather than assigned, so any time already on the view is kept and
		// extended.
		view.debuffTime += view.settings.debuffTime;
		view.statChanger = new SimpleStatMultilier(view.settings.debuffDecreasePart);
		view.alterDebuffEffect = Combat.Manager._settings.effectManager.manager.GetEffectByName("PenanceDebuff", EffectManager.EffectHolder.Player);
		view.hitEffect = Combat.Manager._settings.effectManager.manager.GetEffectByName("AnathemaEffect", EffectManager.EffectHolder.Player);
		view.debuffedShips = new Dictionary<Enemy, Coroutine>();
		view.enemyMask = LayerMask.GetMask("Enemy");
	}

	protected override void Fire()
	{
		var hit = Physics2D.Raycast(transform.position, Vector3.up * 1000, 1000, view.enemyMask);
		if (hit.collider)
		{
			ProjectileActionWhenCollideWithEnemyShip(hit.collider);
		}
	}

	protected override void SoulFire()
	{
		if(!view.ship.blockEquipment[view.GetType().ToString()]
			&& Combat.Manager.damageManager.TakeDamageBySpirit(view.settings.cost, view.isSpellUseStructure, view.spellMultyCount))
			base.SoulFire();
	}

	protected void ProjectileActionWhenCollideWithEnemyShip(Collider2D col)
	{
		// Membership decides between refreshing a debuff and starting a new one.
		if (view.debuffedShips.ContainsKey(col.gameObject.GetComponent<Enemy>()))
		{
			view.enemyFormation.ApplyAction(col.gameObject, (en) =>
			{
				// Before restarting, this removes the listener pair the stopped coroutine added,
				// because that coroutine will never reach its own removal.
				StopCoroutine(view.debuffedShips[en]);
				Combat.Manager.damageManager.playerTakenDamageSignal.RemoveListener(OnPlayerReflectDamage);
				Combat.Manager.damageManager.playerTakeDamageByPowersSignal.RemoveListener(OnPlayerReflectDamage);
				view.debuffedShips[en] = StartCoroutine(RemoveEffectFromShip(en));
			});
		}
		else
		{
			view.enemyFormation.ApplyAction(col.gameObject, (en) =>
			{
				// StartCoroutine runs RemoveEffectFromShip up to its first yield before Add, so
				// the ship is not yet a key and its Damage changer gets applied.
				view.debuffedShips.Add(en, StartCoroutine(RemoveEffectFromShip(en)));
				AddEffect(en);
			});
		}
	}

	private void AddEffect(Enemy enemy)
	{
		var  effectOnShip = new Ships.Effect(view.alterDebuffEffect);
		// The predicate becomes true once the ship leaves debuffedShips.
		enemy.AddEffectToShip(effectOnShip, new System.Predicate<Enemy>((en) => !view.debuffedShips.ContainsKey(en)), enemy);
	}
	private IEnumerator RemoveEffectFromShip(Enemy enemy)
	{
		Stat stat = enemy.roleSystem.ShipStats[RoleSystemInstance.CalculatedStats.Damage.ToString()];
		// On a refresh the ship is already a key, so the multiplier is not applied twice.
		if (!view.debuffedShips.ContainsKey(enemy))
		{
			stat.AddChanger(view.statChanger);
		}
		Combat.Manager.damageManager.playerTakenDamageSignal.AddListener(OnPlayerReflectDamage);
		Combat.Manager.damageManager.playerTakeDamageByPowersSignal.AddListener(OnPlayerReflectDamage);
		// For example, debuffTime 3, multiplier 0.5 and stat 2 add 3 seconds, so the debuff lasts
		// 6.
		float additionalTime = view.debuffTime * view.settings.additionalDebuffTimeMulty * GetComponent<RoleSystemInstance>().GetStat(view.settings.additionalDebuffTimeStat);
		yield return new WaitForSeconds(view.debuffTime + additionalTime);
		Combat.Manager.damageManager.playerTakenDamageSignal.RemoveListener(OnPlayerReflectDamage);
		Combat.Manager.damageManager.playerTakeDamageByPowersSignal.RemoveListener(OnPlayerReflectDamage);

		stat.RemoveChanger(view.statChanger);
		view.debuffedShips.Remove(enemy);
	}

	private void OnPlayerReflectDamage(TakeDamageVO takeDamageVO)
	{
		// Removal waits until after the loop because the dictionary cannot change while its keys
		// are being enumerated.
		var toRemove = new List<Enemy>();

		foreach (var enemy in view.debuffedShips.Keys)
		{
			if (enemy.gameObject.activeSelf)
			{
				view.enemyFormation.TakeDamage(view.ship.gameObject, enemy.gameObject, GetDamage(baseSoulDamage));
				if (view.hitEffect)
				{
					new Ships.Effect(view.hitEffect).StartEffect(enemy.transform.position, enemy.transform);
				}
			}
			else
			{
				toRemove.Add(enemy);
			}
		}

		foreach(var enemy in toRemove)
		{
			view.debuffedShips.Remove(enemy);
		}

	}

}
