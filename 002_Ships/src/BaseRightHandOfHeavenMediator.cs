/*
 * Keeps one projectile flying from the act. Once a second, if none exists, Fire takes one from the
 * pool, sends it upward and wires its collision, destroy and player-contact handlers. An enemy hit
 * deals damage scaled by the Damage stat and raises counters, and the first hit starts random
 * right-angle turns; touching anything else destroys the projectile. Flying back into the player
 * turns counters into spirit. currentSpeed mirrors the projectile's speed and is multiplied by
 * speedMultiplier while the act's transform is moving.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using RoleSystem;
using Ships;
using static Ships.EffectManager;
using UnityEngine;
using Weapons;
using Random = UnityEngine.Random;

public class BaseRightHandOfHeavenMediator : BaseActMediator
{
	protected RightHandOfHeaven rightHandOfHeaven;
	/// <summary>
	/// Together with lastGeneratedNum, remembers the last direction index and whether it came twice
	/// in a row; this state is shared by every ChangeVelocityVector run.
	/// </summary>
	private bool isRepeate = false;
	private int lastGeneratedNum;

	protected override void OnStart()
	{
		rightHandOfHeaven.settings = Common.manager.constantSetupScriptable.actsSettings.rightHandOfHeaven;
		// Collisions reported through EXAlterCollisionAction also raise the hit counter.
		rightHandOfHeaven.EXAlterCollisionAction += delegate (GameObject arg1, SpellProjectile arg2) { rightHandOfHeaven.counters++; };
		rightHandOfHeaven.enemyFormation = UnityEngine.Object.FindObjectOfType<EnemyFormationView>();
		rightHandOfHeaven.spirit = GetComponent<Spirit>();
		rightHandOfHeaven.StartCoroutine(CheckProjectile());
		rightHandOfHeaven.playerMask = LayerMask.GetMask("Player");
		// Removed again in OnRemove.
		rightHandOfHeaven.GetVelocityVectorSignal.AddListener(GetVelocityVector);
	}

	public override void OnRemove()
	{
		base.OnRemove();
		rightHandOfHeaven.GetVelocityVectorSignal.RemoveListener(GetVelocityVector);
	}

	private IEnumerator CheckProjectile()
	{
		while (true)
		{
			// The projectile is set to null by DestroySignal, so a new one is fired within a
			// second of the old one's destruction.
			if (rightHandOfHeaven.projectile == null) Fire();
			yield return new WaitForSeconds(1);
		}
	}

	private void Fire()
	{
		PoolProjectileVo poolVo = new PoolProjectileVo(rightHandOfHeaven.settings.projectile, transform, 1);
		Common.ReuseObjectInPoolSignal.Dispatch(poolVo);
		var projectile = poolVo.newGameObject.GetComponent<SpellProjectile>();
		projectile.SetProjectileUp(rightHandOfHeaven.transform.position);
		var rigidbody = projectile.GetComponent<Rigidbody2D>();
		rigidbody.velocity = Vector3.up * rightHandOfHeaven.settings.speed;
		rightHandOfHeaven.currentSpeed = rightHandOfHeaven.settings.speed;
		// ChangeSpeed watches the act's own transform, not the projectile.
		projectile.StartCoroutine(ChangeSpeed(rigidbody));
		projectile.collisionEnterSignal.AddListener(ProjectileActionWhenCollideWithEnemyShip);
		// Each new projectile starts with zero hits, so it gives no spirit until it hits an enemy.
		rightHandOfHeaven.counters = 0;
		rightHandOfHeaven.projectile = projectile;
		projectile.DestroySignal.AddListener(DestroySignal);
		projectile.StartCoroutine(AlterProjectileWithPlayerShipCollisionChecker(projectile.transform));
	}

	private IEnumerator ChangeSpeed(Rigidbody2D rigidbody)
	{
		Vector3 lastPos = transform.position;
		while (true)
		{
			// isLastPosChanged also updates lastPos, so this wait ends on the first frame the act
			// moves, and the one below ends on the first frame it stays still. With a speed of 5
			// and a speedMultiplier of 2, the speed is 10 while moving and 5 again when still.
			yield return new WaitUntil(() => isLastPosChanged(ref lastPos));
			rigidbody.velocity *= rightHandOfHeaven.settings.speedMultiplier;
			rightHandOfHeaven.currentSpeed *= rightHandOfHeaven.settings.speedMultiplier;
			yield return new WaitUntil(() => !isLastPosChanged(ref lastPos));
			rigidbody.velocity /= rightHandOfHeaven.settings.speedMultiplier;
			rightHandOfHeaven.currentSpeed /= rightHandOfHeaven.settings.speedMultiplier;
		}
	}

	private bool isLastPosChanged(ref Vector3 lastPos)
	{
		bool result;
		// Unity's Vector3 == allows a tiny tolerance, so very small moves count as not moving.
		if (lastPos == transform.position) result = false;
		else result = true;
		lastPos = transform.position;
		return result;
	}

	private void DestroySignal()
	{
		rightHandOfHeaven.projectile = null;
		// Cleared so the next projectile's first enemy hit starts the direction changes again.
		rightHandOfHeaven.isAlterRunning = false;
	}

	protected virtual void RegisterAct(RightHandOfHeaven view)
	{
		rightHandOfHeaven = view;
		base.RegisterAct(view);
	}

	protected virtual void ProjectileActionWhenCollideWithEnemyShip(Collider2D col, SpellProjectile projectile)
	{
		if (col.GetComponent<Ships.Enemy>())
		{
			rightHandOfHeaven.enemyFormation.TakeDamage(rightHandOfHeaven.ship.gameObject, col.gameObject, GetDamage(rightHandOfHeaven.settings.baseDamage));
			rightHandOfHeaven.counters++;
			// The flag stops a second turning coroutine being stacked on one projectile.
			if (!rightHandOfHeaven.isAlterRunning)
			{
				projectile.StartCoroutine(ChangeVelocityVector(projectile.GetComponent<Rigidbody2D>()));
				rightHandOfHeaven.isAlterRunning = true;
			}
		}
		else
		{
			projectile.Destroy();
		}
	}

	private IEnumerator ChangeVelocityVector(Rigidbody2D rigidbody)
	{
		while (true)
		{
			// Indexes 0 to 3 map to 0°, 90°, 180° and 270°.
			int randomNum = Random.Range(0, 4);
			while (true)
			{
				// An index may come twice in a row but not three times: after 2, 2 the flag is
				// set, and a third 2 is rolled again.
				if (randomNum == lastGeneratedNum && isRepeate)
				{
					randomNum = Random.Range(0, 4);
				}
				else
				{
					// Uses currentSpeed instead of the rigidbody's magnitude, so a turn keeps the
					// speed boost from ChangeSpeed.
					rigidbody.velocity = rightHandOfHeaven.GetVelocityVector(randomNum * 90, GetCurrentSpeed(rigidbody.velocity));
					isRepeate = lastGeneratedNum == randomNum;
					lastGeneratedNum = randomNum;
					break;
				}
			}
			yield return new WaitForSeconds(rightHandOfHeaven.settings.changeVelocityTime);
		}
	}

	private float GetCurrentSpeed(Vector3 vector)
	{
		return rightHandOfHeaven.currentSpeed;
	}

	private Directions GetDirection(Ships.Enemy enemy)
	{
		Directions dir;
		switch (enemy.shipColor)
		{
			case EnemyColor.blue:
				dir = Directions.Down;
				break;
			case EnemyColor.green:
				dir = Directions.Right;
				break;
			case EnemyColor.red:
				dir = Directions.Up;
				break;
			case EnemyColor.yellow:
				dir = Directions.Left;
				break;
			default:
				dir = (Directions)Random.Range(0, 4);
				break;
		}
		return dir;
	}

	private IEnumerator AlterProjectileWithPlayerShipCollisionChecker(Transform bullet)
	{
		while (true)
		{
			// A zero-length raycast tests whether the projectile's point overlaps a Player-layer
			// collider. Requiring counters > 0 keeps the launch from the player from counting.
			// With respawnedSpirit 5 and 3 hits, 15 spirit is added.
			if (Physics2D.Raycast(bullet.position, Vector2.zero, 0f, rightHandOfHeaven.playerMask) && rightHandOfHeaven.counters > 0)
			{
				float currentSpirit = rightHandOfHeaven.settings.respawnedSpirit * rightHandOfHeaven.counters;
				rightHandOfHeaven.spirit.AddSpirit(currentSpirit);
				Effect effect = new Effect(rightHandOfHeaven._alterHealEffect);
				effect.StartEffect(transform.position);
				rightHandOfHeaven.projectile.Destroy();
			}
			yield return null;
		}
	}

	public void GetVelocityVector(GetVelocityVectorVO vo)

	{
		// Converts degrees to radians in place. Sine gives x and cosine gives y, so 0° points up
		// and 90° points right; 90° at speed 4 gives (4, 0).
		vo.angle = vo.angle * Mathf.PI / 180;
		vo.result = new Vector3(Mathf.Sin(vo.angle), Mathf.Cos(vo.angle)) * vo.speed;
	}
    
    protected float GetDamage(float baseDamage)
	{
		// Damage is the base damage times the ship's Damage stat, for example 10 × 1.5 = 15.
		return baseDamage * rightHandOfHeaven.roleSystem.GetStat(RoleSystemInstance.CalculatedStats.Damage);
	}
}
