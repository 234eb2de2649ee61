/*
 * Runs the Fall soul. A cast plays a looped sound and a screen effect. After a delay taken from
 * the effect's particle start delay, every enemy still alive in the formation gets a hit effect
 * and is pushed upward for transitionTime. AdditionalSettings runs once during registration and
 * caches the sounds, prefabs and timings on the Fall view. One frame later it makes soulDamage
 * grow with the ship's Armor stat. SoulFire goes ahead only when the equipment is not blocked and
 * the spirit cost is paid.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using RoleSystem;
using Ships;
using Souls;
using UnityEngine;
using Weapons;

public class BaseFallMediator : BaseSoulMediator
{
	protected Fall view;

	protected override float baseSoulDamage => view.settings.baseDamage;

	protected virtual void RegisterSoul()
	{
		RegisterSoul(view);
	}

	protected override void AdditionalSettings(SoulsSettings settings)
	{
		view.settings = settings.fall;

		// The Fall entry in soulsSFX needs at least two clips: index 0 becomes the looping source
		// started in Fire and stopped in Hit, and index 1 plays at impact.
		AudioClip[] sound = Array.Find(Common.manager.SFXManager.soulsSFX,
			(soulSFX) => soulSFX.soulName == SpellNames.Fall).sfx;

		view.SFX = ShipConstructor.CreateLoopSource(gameObject, Common.manager.SFXManager.source, sound[0]);
		view.explosionSFX = sound[1];

		view.sfxArray = null;

		// This is the upward speed in units per second, so the push covers pushDistance over
		// transitionTime; for example, 3 units over 0.5 s gives 6 units per second.
		view.transitionRange = view.settings.pushDistance / view.settings.transitionTime;
		view.effectPrefab = Combat.Manager._settings.effectManager.manager.GetEffectByName("ScreamerEffect", EffectManager.EffectHolder.Player);
		view.hitEffectPrefab = Combat.Manager._settings.effectManager.manager.GetEffectByName("BigElectricHit", EffectManager.EffectHolder.Enemy);
		// A throwaway effect is started and stopped at once only to read its duration, which Hit
		// later uses as the enemies' effect lifetime.
		var  hitEffect = new Ships.Effect(view.effectPrefab);
		hitEffect.StartEffect(Vector2.zero, 0, null);
		view.hitEffectDuration = hitEffect.duration;
		hitEffect.StopEffect();
		// The prefab must have a child at index 0 with a ParticleSystem, because its start delay
		// sets when Hit fires.
		view.hitDelay = view.effectPrefab.transform.GetChild(0).GetComponent<ParticleSystem>().main.startDelay.constantMax;
		StartCoroutine(setDamage());
	}

	IEnumerator setDamage()
	{
		// This waits one frame because StartRegister creates soulDamage only after
		// AdditionalSettings returns.
		yield return null;
		view.soulDamage.AddChangerOnTop(new DependedStatIncreaser(view.roleSystem.ShipStats[RoleSystemInstance.CalculatedStats.Armor.ToString()], view.settings.armorIncreaser));
	}

	protected override void Fire()
	{
		new Ships.Effect(view.effectPrefab).StartEffect(Vector3.zero, 0, null);
		view.SFX.Play();
		view.enemyFormation.ApplyToAll(0, (enemy) =>
		{
			if (enemy)
			{
				enemy.StartCoroutine(Hit(enemy, view.hitDelay));
			}
		});
	}

	private IEnumerator Transition(Enemy enemy, float time)
	{
		while (time > 0 && enemy)
		{
			enemy.transform.position += Vector3.up * view.transitionRange * Time.deltaTime;
			time -= Time.deltaTime;
			yield return new WaitForFixedUpdate();
		}
	}

	private IEnumerator Hit(Enemy enemy, float time)
	{
		yield return new WaitForSeconds(time);
		Common.manager.SFXManager.PlaySound(view.explosionSFX);
		view.SFX.Stop();
		if (enemy)
		{
			enemy.StartCoroutine(Transition(enemy, view.settings.transitionTime));
			enemy.AddEffectToShip(new Effect(view.hitEffectPrefab), view.hitEffectDuration);
		}
	}

	protected override void SoulFire()
	{
		if(!view.ship.blockEquipment[view.GetType().ToString()]
			&& Combat.Manager.damageManager.TakeDamageBySpirit(view.settings.cost, view.isSpellUseStructure, view.spellMultyCount))
			base.SoulFire();
	}

	/// <summary>
	/// Adds a share of another stat's current value; for example, armor 40 with increment 0.5 adds
	/// 20 each time the stat is computed.
	/// </summary>
	public class DependedStatIncreaser : IStatChanger
	{
		private readonly float increaser;
		private readonly Stat stat;

		public DependedStatIncreaser(Stat stat, float increment)
		{
			this.stat = stat;
			increaser = increment;
		}

		public void Change(ref float statValue)
		{
			statValue += stat._value * increaser;
		}
	}
}
