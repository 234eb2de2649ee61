/*
 * Runs the Martyr soul, whose damage grows with lost health: baseSoulDamage is missing HP times
 * damageMultiplier. At the end of the setup frame a dynamic changer feeds that value into
 * soulDamage. Each cast recalculates soulDamage and plays the effect. After a delay equal to the
 * effect's particle lifetime, every enemy still alive gets a hit effect and the damage.
 */
using System.Collections;
using System.Collections.Generic;
using RoleSystem;
using Ships;
using Souls;
using UnityEngine;
using Weapons;

public class BaseMartyrMediator : BaseSoulMediator
{
	protected Martyr view;

	/// <summary>
	/// For example, max 200, current 150 and multiplier 2 give 100; at full health the value is 0.
	/// </summary>
	protected override float baseSoulDamage => (view.HP.maxHeathPoints - view.HP._healthPoints) * view.settings.damageMultiplier;

	protected virtual void RegisterSoul()
	{
		RegisterSoul(view);
	}

	protected override void AdditionalSettings(SoulsSettings settings)
	{
		view.settings = settings.martyr;
		view.HP = GetComponent<HealthPoint>();
		view.effect = Combat.Manager._settings.effectManager.manager.GetEffectByName("LamenterEffect", EffectManager.EffectHolder.Player);
		view.hitEffect = Combat.Manager._settings.effectManager.manager.GetEffectByName("CircleElectricHit", EffectManager.EffectHolder.Enemy);
		var hitEffect = new Ships.Effect(view.hitEffect);
		hitEffect.StartEffect(Vector2.zero, 0, null);
		view.hitEffectDuration = hitEffect.duration;
		hitEffect.StopEffect();
		StartCoroutine(AddModifier());
		view.hitDelay = view.effect.GetComponent<ParticleSystem>().main.startLifetime.constantMax;
	}

	private IEnumerator AddModifier()
	{
		// soulDamage is created only after AdditionalSettings returns, so the changer is added at
		// the end of the frame.
		yield return new WaitForEndOfFrame();
		view.soulDamage.AddChanger(new DynamicStatChanger(() => baseSoulDamage));
	}

	protected override void Fire()
	{
		// The value is recalculated at cast time so the dynamic changer picks up the current
		// missing health.
		view.soulDamage.RecalculateStat();
		view.enemyFormation.ApplyToAll(0, (en) =>
		{
			if(en)
			{
				en.StartCoroutine(Hit(en, view.hitDelay));
			}
		});
		new Ships.Effect(Combat.Manager._settings.effectManager.manager.GetEffectByName("LamenterEffect", EffectManager.EffectHolder.Player)).StartEffect(transform.position, 0, null);
	}
	private IEnumerator Hit(Enemy enemy, float time)
	{
		yield return new WaitForSeconds(time);

		if (enemy)
		{
			enemy.AddEffectToShip(new Ships.Effect(view.hitEffect), view.hitEffectDuration);
			// Damage is read when the delayed hit lands, after the recalculation in Fire.
			view.enemyFormation.TakeDamage(view.ship.gameObject, enemy.gameObject, GetDamage(view.soulDamage._value));
		}
	}
	protected override void SoulFire()
	{
		if(!view.ship.blockEquipment[view.GetType().ToString()]
			&& Combat.Manager.damageManager.TakeDamageBySpirit(view.settings.cost, view.isSpellUseStructure, view.spellMultyCount))
			base.SoulFire();
	}
}
