/*
 * Gives each enemy that is not hoar a buff matching its color, tied to the act's ship, and keeps
 * the buff matching as the color changes. OnStart seeds four counters in achievementBuffs, starts
 * ActionOnEnemyShip on every enemy and plays a screen effect. The counters track how many enemies
 * hold each buff type, and a stack is added to STAND_ALONE_ACH for each counter found at 15 or
 * more during a check.
 */
using Acts;
using System;
using System.Collections;
using System.Collections.Generic;
using Ships;
using static Ships.EffectManager;
using UnityEngine;

public class BasePowerOfOppressionMediator: BaseActMediator
{
	protected PowerOfOppression powerOfOppression;

	protected virtual void RegisterAct( PowerOfOppression view )
	{
		powerOfOppression = view;
		base.RegisterAct( view );
	}

	protected override void OnStart()
	{
		var buffsSettings = Common.manager.constantSetupScriptable.actsSettings.powerOfOpression;
		var opressionBuffs = new OpressionBuffsSettings( buffsSettings.BlueBuffMultiplier, buffsSettings.RedBuffMultiplier,
														 buffsSettings.YellowBuffMultiplier, buffsSettings.GreenBuffMultiplier );
		// Keys are type names so that later GetType().Name lookups match. Dictionary.Add throws if
		// a key already exists, so achievementBuffs must not hold these keys yet.
		powerOfOppression.achievementBuffs.Add( typeof(BlueBuff).Name, 0 );
		powerOfOppression.achievementBuffs.Add( typeof(YellowBuff).Name, 0 );
		powerOfOppression.achievementBuffs.Add( typeof(RedBuff).Name, 0 );
		powerOfOppression.achievementBuffs.Add( typeof(GreenBuff).Name, 0 );
		var enemyFormation = UnityEngine.Object.FindObjectOfType<EnemyFormationView>();
		enemyFormation.ApplyToAll( 0f, en => { en.StartCoroutine( ActionOnEnemyShip( en ) ); } );

		var effManager = Combat.Manager._settings.effectManager.manager;
		var efPrefab = effManager.GetEffectByName( "PowerOfOppression", EffectHolder.Enemy );
        Effect eff = new Effect(efPrefab);
        eff.StartEffect(Vector3.zero, 0, null);

		// StartCoroutine runs each coroutine up to its first yield, so the counters already
		// include the initial buffs when this check runs.
		foreach( var kPair in powerOfOppression.achievementBuffs )
		{
			if ( kPair.Value >= 15 )
			{
				Achievements.AchievementManager.Instance.AddStacksToAchievement( "STAND_ALONE_ACH", 1 );
			}
		}
	}

	private IEnumerator ActionOnEnemyShip( Ships.Enemy enemy )
	{
		EnemyColor currentColor = enemy.shipColor;
		// An enemy that is hoar at start gets no buff, and its coroutine ends, so later color
		// changes are ignored.
		if ( currentColor == EnemyColor.hoar )
		{
			yield break;
		}

		var currentBuff = RightBuff( currentColor );
		currentBuff.Apply( enemy, powerOfOppression.ship );

		// A purple buff counts toward all four color counters.
		if ( currentBuff is PurpleBuff ) {
			powerOfOppression.achievementBuffs["BlueBuff"]++;
			powerOfOppression.achievementBuffs["YellowBuff"]++;
			powerOfOppression.achievementBuffs["RedBuff"]++;
			powerOfOppression.achievementBuffs["GreenBuff"]++;
		}
		else
			powerOfOppression.achievementBuffs[currentBuff.GetType().Name]++;

		while ( true )
		{
			// Checked every frame until the enemy's color differs from the one whose buff is held.
			yield return new WaitWhile( () => enemy.shipColor == currentColor);

			if ( currentBuff is PurpleBuff ) {
				powerOfOppression.achievementBuffs["BlueBuff"]--;
				powerOfOppression.achievementBuffs["YellowBuff"]--;
				powerOfOppression.achievementBuffs["RedBuff"]--;
				powerOfOppression.achievementBuffs["GreenBuff"]--;
			}
			else if ( currentBuff != null )
				powerOfOppression.achievementBuffs[currentBuff.GetType().Name]--;

			if ( currentBuff != null )
				currentBuff.Remove( enemy );
			currentBuff = null;
			currentColor = enemy.shipColor;

			if ( currentColor != EnemyColor.hoar )
			{
				currentBuff = RightBuff( currentColor );

				// The new buff is applied and counted only while both the enemy and the act's ship
				// exist and are active.
				if ( enemy != null && enemy.gameObject.activeSelf && powerOfOppression.ship != null &&
					 powerOfOppression.ship.gameObject.activeSelf )
				{

					currentBuff.Apply( enemy, powerOfOppression.ship );

					if ( currentBuff is PurpleBuff ) {
						powerOfOppression.achievementBuffs["BlueBuff"]++;
						powerOfOppression.achievementBuffs["YellowBuff"]++;
						powerOfOppression.achievementBuffs["RedBuff"]++;
						powerOfOppression.achievementBuffs["GreenBuff"]++;
					}
					else
						powerOfOppression.achievementBuffs[currentBuff.GetType().Name]++;

					// Runs each time any enemy gains a buff, so a counter that stays at 15 or more
					// adds another stack on every such change.
					foreach( var kPair in powerOfOppression.achievementBuffs )
					{
						if ( kPair.Value >= 15 )
						{
							Achievements.AchievementManager.Instance.AddStacksToAchievement( "STAND_ALONE_ACH", 1 );
						}
					}
				}
			}
		}
	}

	private IOpressionBuff RightBuff( EnemyColor color )
	{
		switch ( color )
		{
		case EnemyColor.blue:
			return new BlueBuff();
		case EnemyColor.green:
			return new GreenBuff();
		case EnemyColor.red:
			return new RedBuff();
		case EnemyColor.yellow:
			return new YellowBuff();
		case EnemyColor.purple:
			return new PurpleBuff();
		case EnemyColor.hoar:
			return null;
		default:
			// Any color without a case throws.
			throw new Exception( "Try to install buff for inassistant color" );
		}
	}
}
