/*
 * Adds a stat changer and role-system modifiers to a ship for this act, then reacts to damage the
 * player takes while the act runs. StartRegister gets the ship's RoleSystemInstance, reads this
 * act's additional-point entry from settings, attaches one changer to each primary stat, applies
 * the modifiers and starts the StartAct coroutine. OnStart subscribes to the player damage signal,
 * plays a buff effect on the ship and an enemy-side effect that StopEffect winds down after 3
 * seconds. OnRemove drops the damage listener that OnStart added.
 */
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Acts;
using static Combat;
using RoleSystem;
using Ships;
using UnityEngine;

public class BaseSolitudeOfConfinementMediator : BaseActMediator
{
	protected SolitudeOfConfinement solitudeOfConfinement;

	protected virtual void RegisterAct(SolitudeOfConfinement view)
	{
		solitudeOfConfinement = view;
		base.RegisterAct(view);
	}

	protected override void StartRegister()
	{
		solitudeOfConfinement.roleSystem = GetComponent<RoleSystemInstance>();
		// The settings entry is looked up by the act's runtime type name, so a subclass needs its
		// own entry under its own class name.
		FewAdditionalPointsTo additionalPointsInfo = ShipUtilities.GetAdditionalPointsInfo<FewAdditionalPointsTo>(Common.manager.constantSetupScriptable.roleSystemSettings.actsAdditionalConstants, solitudeOfConfinement.GetType().Name);
		FieldInfo[] fields = additionalPointsInfo.GetType().GetFields();
		// A single changer instance is built from the statsIncreaser settings and added to every
		// stat whose value is a PrimaryStat.
		IStatChanger streangthDecreaser = new StatChanger(Common.manager.constantSetupScriptable.actsSettings.solitudeOfConfinement.statsIncreaser);
		foreach (var stat in solitudeOfConfinement.roleSystem.ShipStats)
		{
			if (stat.Value is PrimaryStat)
			{
				stat.Value.AddChanger(streangthDecreaser);
			}
		}

		ShipUtilities.SetRoleSystemModifiers(fields, additionalPointsInfo, solitudeOfConfinement.roleSystem);
		StartCoroutine(StartAct());
	}


	protected override void OnStart()
	{
		Manager.damageManager.playerTakenDamageSignal.AddListener(OnPlayerTakenDamage);

		EffectManager.Manager manager = Manager._settings.effectManager.manager;
		Effect effect = new Effect(manager.GetEffectByName("SolitudeOfConfinement", EffectManager.EffectHolder.Enemy));
		new Effect(manager.GetEffectByName("SolitudeBuff", EffectManager.EffectHolder.Player)).StartEffect(transform.position, transform);
		effect.StartEffect(Vector3.zero, 0f, null);
		StartCoroutine(StopEffect(effect, 3f));
	}

	private void OnPlayerTakenDamage(TakeDamageVO takeDamageVO)
	{
		// Only positive damage from an Enemy-held effect counts; zero damage or other holders are
		// ignored.
		if (takeDamageVO.damage > 0f && takeDamageVO.effectHolder == EffectManager.EffectHolder.Enemy)
		{
			PlayerDeathSignal.Dispatch();
			Achievements.AchievementManager.Instance.AddStacksToAchievement("WP_ACH", 1);
		}
	}

	public override void OnRemove()
	{
		base.OnRemove();
		Manager.damageManager.playerTakenDamageSignal.RemoveListener(OnPlayerTakenDamage);
	}

	private IEnumerator StopEffect(Effect effect, float time)
	{
		yield return new WaitForSeconds(time);
		time = 0;
		foreach (ParticleSystem item in effect.effect.GetComponentsInChildren<ParticleSystem>())
		{
			// The wait becomes the longest startLifetime.constantMax among the child particle
			// systems, so particles already emitted can finish first; lifetimes of 1.5 and 2 give
			// a 2-second wait before the effect is stopped.
			float particlesStopTime = item.main.startLifetime.constantMax;
			if (particlesStopTime > time)
			{
				time = particlesStopTime;
			}
			item.Stop();
		}
		yield return new WaitForSeconds(time);
		effect.StopEffect(false);
	}
}
