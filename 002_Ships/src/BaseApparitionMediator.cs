/*
 * Runs an Apparition power with two attacks. The main shot tags one enemy, and a main hit on a
 * second enemy swaps the two enemies' positions behind a fade. The alter shot puts a debuff on one
 * random enemy that deals damage as this object moves sideways. GetAdditionalSettings wires
 * view.mainAction to ChangePositions, and MainProjectileActionWhenCollideWithEnemyShip calls it
 * when a tag already sits in view.buffedShip. view.buffedShip, view.buffedProjectile and
 * removeDebuffCoroutine together hold the tag: RemoveDebuff clears them after a stat-scaled delay,
 * and each new hit on the tagged ship restarts that delay.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Achievements;
using InControl;
using Lean.Pool;
using Ships;
using UnityEngine;
using UnityEngine.UI;
using Weapons;
using Random = UnityEngine.Random;

public class BaseApparitionMediator : BasePowerMediator {

	/// <summary>
	/// Subclasses must assign this before calling OnRegister, because RegisterPower and the
	/// settings hook read it.
	/// </summary>
	protected Apparition view;

	/// <summary>
	/// Handle of the running RemoveDebuff timer; it is stopped before a new one starts, so a
	/// refreshed tag gets a full fresh delay.
	/// </summary>
	private Coroutine removeDebuffCoroutine;

	protected virtual void RegisterPower()
	{
		base.RegisterPower(view);
	}

	protected override void GetAdditionalSettings(WeaponSetup settings)
	{
		view.settings = settings.additionalWeaponSetup.apparition;
		// mainAction is raised with the tagged ship and the newly hit ship, and the swap is
		// deferred into a coroutine on this mediator.
		view.mainAction += (en1, en2) => StartCoroutine(ChangePositions(en1, en2));
		view.enemyMask = LayerMask.GetMask("Enemy");
		// The effect is looked up once here and wrapped in a new PermanentEffect for each enemy in
		// AddDebuff.
		view._alterDebuffEffect = Combat.Manager._settings.effectManager.manager.GetEffectByName("ApparitionDebuffEffect", EffectManager.EffectHolder.Player);
	}

	protected override void FirstShoot()
	{
		// The conditions short-circuit, so energy is spent only when the "Main" equipment key is
		// not blocked and a shot handler is subscribed.
		if (!view.ship.blockEquipment[view.GetType() + "Main"] && view.mainShoot != null && view.energy.SpendEnergy(view.mainProjectile.shotCost))
		{
			view.mainShoot().isRight = view.IsRight;
			if (view.playerSFX != null)
			{
				Common.manager.SFXManager.PlaySound(view.playerSFX.mainMode.GetMissleSound());
			}
			FireAnim();
		}
	}
	
	public override void MainShoot(ProjectileVO vo)
	{
		// Unsubscribing blocks further main shots through this handler until CheckForButton
		// subscribes it again on button release.
		view.mainShoot -= view.MainShoot;
        PoolProjectileVo poolProjectileVo = new PoolProjectileVo(view.settings.mainProjectile, transform);
        Combat.CreateProjectileSignal.Dispatch(poolProjectileVo);
        var proj = poolProjectileVo.newProjectile;
		proj.hitEffect = view._mainProjectileHitEffect;
		proj.SetProjectileUp(transform.position);
		proj.transform.parent = view.bulletsParent;
		proj.GetComponent<Rigidbody2D>().velocity = Vector3.up * view.mainProjectile.speed;
		// The wait runs as a coroutine on the projectile rather than on this mediator.
		proj.StartCoroutine(CheckForButton(proj.GetComponent<Collider2D>()));

		
		vo.projectile = proj;
	}
	
	IEnumerator CheckForButton(Collider2D collider)
	{
		// The projectile cannot collide with anything until the watched button is released.
		collider.enabled = false;
		var _controls = Controls.Instance.controlActions;
		PlayerAction tryKey;
		// With power switching on, a right-side power watches rightMainPower; with it off, the
		// sides are crossed.
		if (CombatPlayerHotKeyView.IsSwitchPower)
        {
	        tryKey = view.IsRight ? _controls.rightMainPower : _controls.leftMainPower;
        } else
        {
	        tryKey = view.IsRight ? _controls.leftMainPower : _controls.rightMainPower;
        }
		// If the chosen key is not held right now, leftPower is watched instead.
		if (!tryKey.IsPressed)
		{
			tryKey = _controls.leftPower;
		}

		yield return new WaitUntil(()=>tryKey.WasReleased);
		view.mainShoot += view.MainShoot;
		collider.enabled = true;
	}

	protected override void SecShoot()
	{
		// Uses the same gating as FirstShoot, but with the "Alter" equipment key and the alter
		// projectile's cost.
		if (!view.ship.blockEquipment[view.GetType() + "Alter"] && view.alterShoot != null && view.energy.SpendEnergy(view.alterProjectile.shotCost))
		{
			view.alterShoot();
			if (view.playerSFX != null)
			{
				Common.manager.SFXManager.PlaySound(view.playerSFX.alterMode.GetMissleSound());
			}
		}
	}
	
	public override void AlterShoot(ProjectileVO vo)
	{
		// Only active enemies not already in debuffedShip are candidates, so no enemy carries two
		// of these debuffs at once.
		var enemies = new List<Enemy>();
		foreach (var enemy in Combat.Manager.enemyFormationView.enemies)
		{
			if (!view.debuffedShip.Contains(enemy.gameObject) && enemy.gameObject.activeSelf)
			{
				enemies.Add(enemy);
			}
		}

		// At most one enemy is debuffed per shot, because the method returns after the first valid
		// pick; an empty list does nothing.
		while (enemies.Count > 0)
		{
			var randomEnemy = Random.Range(0, enemies.Count);
			if (enemies[randomEnemy])
			{
				Combat.Manager.enemyFormationView.ApplyAction(enemies[randomEnemy].gameObject, AddDebuff);
				FireAnim();
				return;
			}
		}
	}

	void AddDebuff(Enemy enemy)
	{
		// Adding the enemy here keeps AlterShoot from choosing it again; Debuff removes it once
		// the enemy is gone.
		view.debuffedShip.Add(enemy.gameObject);
		Combat.mono.StartCoroutine(Debuff(new PermanentEffect(view._alterDebuffEffect), enemy));
		// Passing the enemy here lets handlers added by AlternativeEX act on every newly debuffed
		// enemy.
		view.EXMainCollisionAction(enemy.gameObject);
	}

	IEnumerator Debuff(IEffectOnShip effect, Enemy enemy)
	{
		// Damage is driven by this object's horizontal travel. Each frame the absolute x movement
		// is added; when the total reaches distanceForDamage, one tick is dealt and that amount is
		// subtracted. For example, with distanceForDamage 2 and 0.8 per frame, ticks land on frame
		// 3 (2.4, leaving 0.4) and frame 5 (2.0, leaving 0). At most one tick is dealt per frame.
		var distance = 0f;
		var lastpos = transform.position;
		// This particle system, two children deep in the started effect, replays on each damage
		// tick.
		var alterDebuffRings =
			(effect.StartEffect(enemy.transform.position, enemy.transform).transform.GetChild(0).GetChild(0))
				.GetComponent<ParticleSystem>();
		// Starting at 5 makes the first tick play the hit sound (6 > 5), then reset to 0; after
		// that the sound plays on every sixth tick.
		var counter = 5;
		// The loop ends when the enemy is destroyed or deactivated; then its debuffedShip entry is
		// freed and the effect is stopped.
		while (enemy && enemy.gameObject.activeSelf)
		{
			distance += Mathf.Abs((transform.position - lastpos).x);
			if (distance >= view.settings.distanceForDamage)
			{
				if (++counter > 5 && view.playerSFX != null)
				{
					Common.manager.SFXManager.PlaySound(view.playerSFX.alterMode.GetHitSound());
					counter = 0;
				}
				distance -= view.settings.distanceForDamage;
				Combat.Manager.enemyFormationView.TakeDamage(view.ship.gameObject, enemy.gameObject,
					GetDamage(view.alterProjectile.baseDamage));
				alterDebuffRings.Play();
			}
			lastpos = transform.position;
			yield return null;
		}
		view.debuffedShip.Remove(enemy.gameObject);
		effect.StopEffect(false);
	}

	protected override void MainEX()
	{
	}

	protected override void AlternativeEX()
	{
		// Each enemy passed to EXMainCollisionAction gets a purple crystal and adds one stack to
		// the achievement counter.
		view.EXMainCollisionAction += enemy =>
		{
			Combat.Manager.enemyFormationView.ApplyAction(enemy,
				delegate(Enemy en) { en.setNewCrystal(EnemyColor.purple); });
			AchievementManager.Instance.AddStacksToAchievement("TYRIAN_ACH", 1);
		};
	}

	protected override void MainProjectileActionWhenCollideWithEnemyShip(Collider2D col, Projectile projectile)
	{
		// No tag yet: this ship becomes tagged, any old marker is destroyed, this projectile
		// becomes the marker, and the expiry timer restarts.
		if (!view.buffedShip)
		{
			view.buffedShip = col.gameObject;
			if (view.buffedProjectile)
			{
				Destroy(view.buffedProjectile.gameObject);
			}
			StartCoroutine(SetBuffedProj(projectile, col.gameObject));
			if (removeDebuffCoroutine != null)
			{
				StopCoroutine(removeDebuffCoroutine);
			}
			removeDebuffCoroutine = StartCoroutine(RemoveDebuff());
		} else if (view.buffedShip == col.gameObject)
		{
			// Hitting the tagged ship again only uses up the projectile and restarts the expiry
			// timer.
			Destroy(projectile.gameObject);
			if (removeDebuffCoroutine != null)
			{
				StopCoroutine(removeDebuffCoroutine);
			}
			removeDebuffCoroutine = StartCoroutine(RemoveDebuff());
		}
		else
		{
			// A different ship starts the swap; view.buffedShip is cleared later by
			// ChangePositions, not here.
			view.mainAction(view.buffedShip, col.gameObject);
			Destroy(projectile.gameObject);
			if (view.buffedProjectile)
			{
				Destroy(view.buffedProjectile.gameObject);
			}
		}
	}

	IEnumerator ChangePositions(GameObject enemy1, GameObject enemy2)
	{
		yield return new WaitForEndOfFrame();
		// Waiting until the end of the frame and then checking both objects avoids swapping an
		// enemy destroyed in the same frame.
		if (!enemy1 || !enemy2) yield break;
		var pos1 = enemy1.transform.position;
		List<SpriteRenderer> ship1 = enemy1.GetComponent<Enemy>().MeshList;
		List<SpriteRenderer> ship2 = enemy2.GetComponent<Enemy>().MeshList;
		
		// The swap fades out over 0.25 s, swaps positions, then fades in over 0.25 s.
		var lerpTime = .25f;
		var lastTime = 0f;
		// Colors are copied with alpha forced to 1, so each step rewrites only the alpha.
		var tempColor1 = new List<Color>();
		foreach (var sprite in ship1)
		{
			var tempColor = sprite.color;
			tempColor.a = 1;
			tempColor1.Add(tempColor);
		}
		var tempColor2 = new List<Color>();
		foreach (var sprite in ship2)
		{
			var tempColor = sprite.color;
			tempColor.a = 1;
			tempColor2.Add(tempColor);
		}
		while (lastTime < lerpTime)
		{
			yield return null;
			// If either sprite list is empty, the remaining sprites are restored to full alpha and
			// the coroutine ends without swapping.
			if (ship1.Count > 0 && ship2.Count > 0)
			{
				lastTime += Time.deltaTime;
				// For example, at lastTime 0.1 the alpha is 1 − 0.1/0.25 = 0.6.
				var a = Mathf.Lerp(1, 0, lastTime / lerpTime);
				var colorList = new List<Color>();
				foreach (var color in tempColor1)
				{
					Color newC = color;
					newC.a = a;
					colorList.Add(newC);
				}
				tempColor1 = new List<Color>(colorList);
				colorList.Clear();
				foreach (var color in tempColor2)
				{
					Color newC = color;
					newC.a = a;
					colorList.Add(newC);
				}
				tempColor2 = new List<Color>(colorList);
				colorList.Clear();
				for (var i = 0; i < ship1.Count; i++)
				{
					ship1[i].color = tempColor1[i];
				}
				for (var i = 0; i < ship2.Count; i++)
				{
					ship2[i].color = tempColor2[i];
				}
			} else
			{
				if (ship1.Count > 0)
				{
					var colorList = new List<Color>();
					foreach (var color in tempColor1)
					{
						Color newC = color;
						newC.a = 1;
						colorList.Add(newC);
					}
					tempColor1 = new List<Color>(colorList);
					colorList.Clear();
					for (var i = 0; i < ship1.Count; i++)
					{
						ship1[i].color = tempColor1[i];
					}	
				}
				else if (ship2.Count > 0)
				{
					var colorList = new List<Color>();
					foreach (var color in tempColor2)
					{
						Color newC = color;
						newC.a = 1;
						colorList.Add(newC);
					}
					tempColor2 = new List<Color>(colorList);
					colorList.Clear();
					for (var i = 0; i < ship2.Count; i++)
					{
						ship2[i].color = tempColor2[i];
					}
				}
				yield break;
			}
		}
		// pos1 was read before the fade, so enemy2 moves to where enemy1 stood when the swap
		// began.
		enemy1.transform.position = enemy2.transform.position;
		enemy2.transform.position = pos1;
		Common.manager.SFXManager.PlaySound(Common.manager.SFXManager.enemiesSpecial.teleport);

		// Clearing the tag here lets the next main hit start a new tag.
		view.buffedShip = null;
		lastTime = 0;
		// This mirrors the fade-out; here the empty-list check stops after the positions have
		// already been swapped.
		while (lastTime < lerpTime)
		{
			yield return null;
			if (ship1.Count > 0 && ship2.Count > 0)
			{
				lastTime += Time.deltaTime;
				var a = Mathf.Lerp(0, 1, lastTime / lerpTime);
				var colorList = new List<Color>();
				foreach (var color in tempColor1)
				{
					Color newC = color;
					newC.a = a;
					colorList.Add(newC);
				}
				tempColor1 = new List<Color>(colorList);
				colorList.Clear();
				foreach (var color in tempColor2)
				{
					Color newC = color;
					newC.a = a;
					colorList.Add(newC);
				}
				tempColor2 = new List<Color>(colorList);
				colorList.Clear();
				for (var i = 0; i < ship1.Count; i++)
				{
					ship1[i].color = tempColor1[i];
				}
				for (var i = 0; i < ship2.Count; i++)
				{
					ship2[i].color = tempColor2[i];
				}
			} else
			{
				if (ship1.Count > 0)
				{
					var colorList = new List<Color>();
					foreach (var color in tempColor1)
					{
						Color newC = color;
						newC.a = 1;
						colorList.Add(newC);
					}
					tempColor1 = new List<Color>(colorList);
					colorList.Clear();
					for (var i = 0; i < ship1.Count; i++)
					{
						ship1[i].color = tempColor1[i];
					}	
				}
				else if (ship2.Count > 0)
				{
					var colorList = new List<Color>();
					foreach (var color in tempColor2)
					{
						Color newC = color;
						newC.a = 1;
						colorList.Add(newC);
					}
					tempColor2 = new List<Color>(colorList);
					colorList.Clear();
					for (var i = 0; i < ship2.Count; i++)
					{
						ship2[i].color = tempColor2[i];
					}
				}
				yield break;
			}
		}
	}

	IEnumerator SetBuffedProj(Projectile proj, GameObject enemy)
	{
		// Turns the projectile into a marker that follows the enemy. It is parented to the enemy,
		// then loses its physics, collider and Projectile component while the GameObject stays.
		view.buffedProjectile = proj.transform;
		view.buffedProjectile.SetParent(enemy.transform);
		
		var projSystem = view.buffedProjectile.GetChild(0);
		var startPos = view.buffedProjectile.localPosition;
		var endPos = new Vector3(0, -.2f, 0);
		var startScale = view.buffedProjectile.localScale;
		var endScale = new Vector3(1.5f, 1.5f, 1.5f);

		Destroy(proj.GetComponent<Rigidbody2D>());
		Destroy(proj.GetComponent<Collider2D>());
		Destroy(proj);

		// Over 0.5 s the marker slides to local (0, −0.2, 0) and its first child scales up to 1.5.
		var time = .5f;
		var lastTime = 0f;
		// The animation stops early if the marker or its child is destroyed, for example by a new
		// tag.
		while (view.buffedProjectile && projSystem)
		{
			var t = lastTime / time;
			view.buffedProjectile.localPosition = Vector3.Lerp(startPos, endPos, t);
			projSystem.localScale = Vector3.Lerp(startScale, endScale, t);
			yield return null;
			lastTime += Time.deltaTime;
			if (lastTime > time) break;
		}
	}
	IEnumerator RemoveDebuff()
	{
		// The delay is base × (1 + percent × stat). For example, with base 4, percent 0.1 and stat
		// 5, the delay is 4 + 4 × 0.1 × 5 = 6 s.
		yield return new WaitForSeconds(view.settings.mainDebuffTime +
		                                view.settings.mainDebuffTime *
		                                view.settings.mainDebuffPercentAdditionalTime *
		                                view.roleSystem.GetStat(view.settings.mainStat));
		view.buffedShip = null;
		if (view.buffedProjectile)
		{
			Destroy(view.buffedProjectile.gameObject);
		}
	}

	/// <summary>
	/// The alter shot applies its debuff directly in AlterShoot, so alter projectile collisions do
	/// nothing here.
	/// </summary>
	protected override void AlterProjectileActionWhenCollideWithEnemyShip(Collider2D col, Projectile projectile){}
	protected override void AlterProjectileActionWhenCollideWithBorder(Collider2D col, Projectile projectile){}
}
