/*
 * Shared lifecycle for soul mediators. Start calls OnRegister, where a subclass sets its view and
 * calls RegisterSoul. StartRegister then wires up the role system, applies per-spell role
 * modifiers, runs AdditionalSettings, and only after that builds soulDamage from baseSoulDamage.
 * OnSetUp subscribes SoulFire to the first or the second fire signal. SoulFire plays the sound,
 * starts the cooldown, then calls Fire. The ship's blockEquipment flag, keyed by the soul type
 * name, is true while cooling down, and subclasses check it before firing.
 */
using System;
using System.Collections;
using RoleSystem;
using Ships;
using Souls;
using UnityEngine;
using UnityEngine.Events;

public abstract class BaseSoulMediator : MonoBehaviour
{
	private Soul view;

	protected abstract float baseSoulDamage { get; }

	private void Start()
	{
		OnRegister();
	}

	private void OnDestroy()
	{
		OnRemove();
	}

	public virtual void OnRegister()
	{

	}

	public virtual void OnRemove()
	{
		
	}

	protected virtual void RegisterSoul(Soul view)
	{
		this.view = view;
		StartRegister();
		view.SetUpSignal.AddListener(OnSetUp);
	}

	protected virtual void StartRegister()
	{
		view.roleSystem = GetComponent<RoleSystemInstance>();
		view.ship = view.GetComponent<Ship>();

		view.countdownTime = new Stat("CountdownTime", 0, float.MaxValue);
        FewAdditionalPointsTo fewAdditionalPointsTo = ShipUtilities.GetAdditionalPointsInfo<FewAdditionalPointsTo>(Common.manager.constantSetupScriptable.roleSystemSettings.spellsAdditionalConstants, view.GetType().Name);
       ShipUtilities.SetRoleSystemModifiers(fewAdditionalPointsTo.GetType().GetFields(),
         fewAdditionalPointsTo, view.roleSystem);
       
        // Enum.Parse throws unless the soul class name exactly matches a SpellNames member.
        var spellName = (SpellNames)Enum.Parse(typeof(SpellNames), view.GetType().Name);
        view.sfxArray = Array.Find(Common.manager.SFXManager.soulsSFX, (obj) => obj.soulName == spellName);

        SoulsSettings settings = Common.manager.constantSetupScriptable.soulSettings;

		// This runs before soulDamage exists, so subclasses that change soulDamage have to wait a
		// frame.
		AdditionalSettings(settings);

		view.soulDamage = new Stat("SoulDamage", baseSoulDamage, float.MaxValue);

		view.countdownTime.AddChangerOnTop(new StatChanger(settings.soulCountdown, false));

		view.enemyFormation = FindObjectOfType<EnemyFormationView>();
		view.isInitMediator = true;
		// Dictionary.Add throws if this soul type is already a key; OnReuse instead accepts an
		// existing key.
		view.ship.blockEquipment.Add(view.GetType().ToString(), false);
		view.ship.ReuseSignal.AddListener(OnReuse);
	}

	private void OnReuse()
	{
		if (!view.ship.blockEquipment.ContainsKey(view.GetType().ToString()))
		{
			view.ship.blockEquipment.Add(view.GetType().ToString(), false);
		}
		else
		{
			view.ship.blockEquipment[view.GetType().ToString()] = false;
		}
	}

	private void OnSetUp(bool isFirstSpell)
	{
		view.isFirstSpell = isFirstSpell;
		if (isFirstSpell)
			Combat.SoulFire.AddListener(SoulFire);
		else
			Combat.SecondSoulFire.AddListener(SoulFire);
	}

	protected virtual IEnumerator StartCountdown()
	{
		view.ship.blockEquipment[view.GetType().ToString()] = true;
		YieldInstruction countDown = StartCoroutine(Countdown());
		yield return countDown;
		view.ship.blockEquipment[view.GetType().ToString()] = false;
	}

	protected abstract void AdditionalSettings(SoulsSettings settings);

	protected virtual IEnumerator Countdown()
	{
		view.decreaseCurrentCoundown = 0;
		// A zero or negative countdown still blocks the soul for 0.25 s.
		float lastTime = view.countdownTime._value <= 0 ? 0.25f :  view.countdownTime._value;

		while (lastTime > 0)
		{
			// decreaseCurrentCoundown is a one-off extra cut: it is used on the next frame and
			// then reset.
			lastTime -= Time.deltaTime + view.decreaseCurrentCoundown;
			view.decreaseCurrentCoundown = 0;
			yield return null;
		}
	}

	protected abstract void Fire();

	protected virtual void SoulFire()
	{
		if (view.sfxArray != null)
		{
			Common.manager.SFXManager.PlaySound(view.sfxArray.GetEffect());
		}
		Achievements.AchievementManager.Instance.AddStacksToAchievement("SOULFUL_ACH", 1);
		StartCoroutine(StartCountdown());
		Fire();
	}

	protected float GetDamage(float baseDamage)
	{
		// For example, base 100, Damage 1.2 and AdditionalDamage 5 give 125.
		return baseDamage * view.roleSystem.GetStat(RoleSystemInstance.CalculatedStats.Damage) + view.roleSystem.GetStat(RoleSystemInstance.CalculatedStats.AdditionalDamage);
	}
}
