/*
 * Freezes the enemy formation for a limited time. OnStart plays the act's sound and splash,
 * prepares a zero speed multiplier and a debuff effect, and starts Freeze. Freeze attaches this
 * mediator as a fire modifier that reports CannotFire, together with the speed modifier, counts
 * down, then removes both. A win while the freeze runs adds one stack to an achievement.
 */
using Ships;
using System;
using System.Collections;
using System.Collections.Generic;
using Acts;
using static Acts.ActsSettings;
using UnityEngine;
using Settings;

public class BaseAndTheyShallBowMediator : BaseActMediator, IFIreModifier
{
    protected AndTheyShallBow andTheyShallBow;
    /// <summary>
    /// Consulted for as long as FreezeShip has this mediator attached to an enemy as a fire
    /// modifier.
    /// </summary>
    Enemy.FireModes IFIreModifier.Modify()
    {
        return Enemy.FireModes.CannotFire;
    }
    
    protected virtual void RegisterAct(AndTheyShallBow view)
    {
        andTheyShallBow = view;
        base.RegisterAct(view);
    }

    protected override void OnStart()
    {
		var actSFX = Array.Find(Common.manager.SFXManager.actsSFX, obj => obj.actName == TacticNames.AndTheyShallBow);
		Common.manager.SFXManager.PlaySound(actSFX.GetEffect());

        andTheyShallBow.ActTime = Common.manager.constantSetupScriptable.actsSettings.andTheyShallBow;
        new Effect(Combat.Manager._settings.effectManager.manager.GetEffectByName("AndTheyShallBow_Splash", EffectManager.EffectHolder.Enemy)).StartEffect(Vector3.zero);
        andTheyShallBow.effectPrefab = Combat.Manager._settings.effectManager.manager.GetEffectByName("AndTheyShallBow_Debuff", EffectManager.EffectHolder.Enemy);
        Combat.WinSignal.AddListener(Achievement);
        // One shared modifier instance; UnfreezeShip removes this same reference from each enemy.
        andTheyShallBow.changer = new EnemyMovement.MultiplySpeedModifier(0, gameObject);
        StartCoroutine(Freeze());
    }

    void Achievement()
	{
        Achievements.AchievementManager.Instance.AddStacksToAchievement("ETIQUETTE_ACH", 1);
    }

    IEnumerator Freeze()
    {
        EnemyFormationView formation = FindObjectOfType<EnemyFormationView>();
        formation.ApplyToAll(0, FreezeShip);
        // The extra time is duration × additionalTime × role stat. For example, 4 × 0.5 × 0.2 =
        // 0.4, so the countdown runs 4.4 seconds.
        float time = andTheyShallBow.ActTime.duration * andTheyShallBow.ActTime.additionalTime * andTheyShallBow.roleSystem.GetStat(andTheyShallBow.ActTime.additionalTimeStat);

        yield return StartCoroutine(CountDown(andTheyShallBow.ActTime.duration + time));
        formation.ApplyToAll(0, UnfreezeShip);
        // Dropped after the freeze, so wins after it no longer count toward the achievement.
        Combat.WinSignal.RemoveListener(Achievement);
    }

	private IEnumerator CountDown(float duration)
	{
		while (duration > 0f)
		{
			yield return new WaitForFixedUpdate();
			duration -= Time.fixedDeltaTime;
		}
	}

	void FreezeShip(Enemy enemy)
    {
        enemy.AddFireModifier(this);
        enemy.GetComponent<EnemyMovement>().AddSpeedModifier(andTheyShallBow.changer);
        Effect effectOnShip = new Effect(andTheyShallBow.effectPrefab);
        float time = andTheyShallBow.ActTime.duration * andTheyShallBow.ActTime.additionalTime * andTheyShallBow.roleSystem.GetStat(andTheyShallBow.ActTime.additionalTimeStat);
        // The debuff effect gets the same total time as the countdown in Freeze.
        enemy.AddEffectToShip(effectOnShip, andTheyShallBow.ActTime.duration + time);
    }

    void UnfreezeShip(Enemy enemy)
    {
        enemy.RemoveFireModifier(this);
        enemy.GetComponent<EnemyMovement>().RemoveSpeedModifier(andTheyShallBow.changer);
    }
}
