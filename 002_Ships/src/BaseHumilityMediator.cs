/*
 * Runs the Humility soul. A cast box-checks a tall column centred on the ship, shows a silence
 * effect, and freezes each enemy caught. A freeze adds the Humility view as a fire modifier, adds
 * a zero multiplier to the enemy's speed, and attaches a debuff effect. After a fixed-step
 * countdown the same modifier objects are removed. For that reason the changer created once in
 * AdditionalSettings has to stay the same instance.
 */
using System.Collections;
using System.Collections.Generic;
using RoleSystem;
using Ships;
using Souls;
using UnityEngine;

public class BaseHumilityMediator : BaseSoulMediator
{
	protected Humility view;

	protected override float baseSoulDamage => view.settings.baseDamage;

	protected virtual void RegisterSoul()
	{
		RegisterSoul(view);
	}

	protected override void AdditionalSettings(SoulsSettings settings)
	{
		view.settings = settings.humility;

		view.enemyMask = LayerMask.GetMask("Enemy");
		view.silentEffectPrefab = Combat.Manager._settings.effectManager.manager.GetEffectByName("SilentEffect", Ships.EffectManager.EffectHolder.Player);
		var scale = new Vector3();
		// Height is a twentieth of the screen's vertical span and width a sixth of an enemy
		// collider's width; setup needs at least one Enemy with a BoxCollider2D in the scene.
		scale.y = (GameManager.instance.topLeft.y - GameManager.instance.bottomLeft.y) / 20;
		scale.x = FindObjectOfType<Ships.Enemy>().GetComponent<BoxCollider2D>().size.x / 6;
		scale.z = scale.x;
		view.silentEffectPrefab.transform.localScale = scale;

		view.buffPrefab = Combat.Manager._settings.effectManager.manager.GetEffectByName("AndTheyShallBow_Debuff", Ships.EffectManager.EffectHolder.Enemy);

		view.changer = new Ships.EnemyMovement.MultiplySpeedModifier(0, gameObject);
	}

	protected override void Fire()
	{
		// With zero cast distance this acts as an overlap test: the box is three effect-widths
		// wide and 2000 units tall, centred on the ship.
		var hits = Physics2D.BoxCastAll(transform.position, new Vector2(view.silentEffectPrefab.transform.localScale.x * 3, 2000), 0, Vector2.up, 0, view.enemyMask);
		new Ships.Effect(view.silentEffectPrefab).StartEffect(transform.position, 0, null);
		foreach (var hit in hits)
		{
			StartCoroutine(Freeze(hit.transform.gameObject));
		}
	}

	protected override void SoulFire()
	{
		if(!view.ship.blockEquipment[view.GetType().ToString()]
			&& Combat.Manager.damageManager.TakeDamageBySpirit(view.settings.cost, view.isSpellUseStructure, view.spellMultyCount))
			base.SoulFire();
	}

	private IEnumerator Freeze(GameObject enemy)
	{
		// For example, abilitiesOffTime 4, multiplier 0.25 and stat 2 add 2 seconds, for 6 in
		// total.
		float additional = view.settings.abilitiesOffTime * view.settings.additionalDebuffTimeMulty * GetComponent<RoleSystemInstance>().GetStat(view.settings.additionalDebuffTimeStat);
		// The result is stored on the view because FreezeShip reads it for the debuff effect's
		// lifetime; each freeze overwrites it.
		view.debuffTime = view.settings.abilitiesOffTime + additional;

		Combat.Manager.enemyFormationView.ApplyAction(enemy, FreezeShip);

		yield return StartCoroutine(CountDown(view.debuffTime));

		Combat.Manager.enemyFormationView.ApplyAction(enemy, UnfreezeShip);
	}

	private IEnumerator CountDown(float duration)
	{
		while (duration > 0)
		{
			yield return new WaitForFixedUpdate();
			// The count goes in physics steps, so the freeze lasts at least duration, rounded up
			// to whole fixed steps.
			duration -= Time.fixedDeltaTime;
		}
	}

	private void FreezeShip(Enemy enemy)
	{
		if (enemy == null)
		{
			return;
		}

		enemy.AddFireModifier(view);

		var enemyMovement = enemy.GetComponent<EnemyMovement>();
		if(enemyMovement)
		enemyMovement.AddSpeedModifier(view.changer);
		var  effect = new Ships.Effect(view.buffPrefab);
		enemy.AddEffectToShip(effect, view.debuffTime);
	}
	private void UnfreezeShip(Enemy enemy)
	{
		if (enemy == null)
		{
			return;
		}

		enemy.RemoveFireModifier(view);
		var enemyMovement = enemy.GetComponent<EnemyMovement>();
		if(enemyMovement)
			enemyMovement.RemoveSpeedModifier(view.changer);
	}
}
