/*
 * Fires the Exodus weapon. A main hit damages an enemy and shifts it a set distance in a direction
 * chosen by its colour. An alter hit runs every handler in view.alterAction on the struck enemy.
 * The handler added in GetAdditionalSettings phases the enemy out for the debuff time, with no
 * collider, no firing, a speed modifier and a fade, then waits until no other enemy overlaps its
 * spot before restoring it. AlternativeEX adds a second handler that may, by chance, explode a
 * normal enemy or remove 15% of a boss's maximum health.
 */
using Ships;
using UnityEngine;
using Weapons;
using System.Collections;
using Achievements;

public class BaseExodusMediator:BasePowerMediator {

	protected Exodus view;

	protected virtual void RegisterPower() {
		base.RegisterPower (view);
	}

	protected override void GetAdditionalSettings(WeaponSetup settings)
	{
		AchievementManager.Instance.AddStacksToAchievement ("FIELD_TRIP_ACH", 0, true);
		view.settings = settings.additionalWeaponSetup.exodus;
		view.alterAction += (Enemy en) => {
			// The debuff coroutine is started on the enemy, so it stops if that enemy is
			// deactivated.
			en.StartCoroutine(AlterDebuff(en));
		};
		view.enemyMask = LayerMask.GetMask("Enemy");
		view.speedModifier = new SpeedModifier();
	}

	public override void MainShoot(ProjectileVO vo)
	{
		var createVO = new PoolProjectileVo(view.settings.mainProjectile, transform, 1);
		Combat.CreateProjectileSignal.Dispatch(createVO);
		var projectile = createVO.newProjectile;
		projectile.hitEffect = view._mainProjectileHitEffect;
		projectile.SetProjectileUp(transform.position);
		projectile.transform.parent = view.bulletsParent;
		projectile.GetComponent<Rigidbody2D>().velocity = Vector3.up*view.mainProjectile.speed;
		foreach (var i in projectile.GetComponentsInChildren<Transform>())
		{
			// Every transform in the projectile, its root included, is tinted purple.
			NewSetColorCommand.SetColorHSV (EnemyColor.purple, i, 1);
		}
		vo.projectile = projectile;
	}

	public override void AlterShoot(ProjectileVO vo)
	{
		var createVO = new PoolProjectileVo(view.settings.alterProjectile, transform, 1);
		Combat.CreateProjectileSignal.Dispatch(createVO);
		var projectile = createVO.newProjectile;
		projectile.hitEffect = view._alterProjectileHitEffect;
		projectile.SetProjectileUp(transform.position);
		projectile.transform.parent = view.bulletsParent;
		projectile.GetComponent<Rigidbody2D>().velocity = Vector3.up*view.alterProjectile.speed;
		vo.projectile = projectile;
	}

	protected override void MainEX()
	{
		
	}

	protected override void AlternativeEX()
	{
		var effect = Combat.Manager._settings.effectManager.manager.GetEffectByName("ExodusEXExplosion", EffectManager.EffectHolder.Enemy);
		view.alterAction += ((Enemy enemy) =>
			{
				float chance=view.settings.destroyChance;
				// The chance compounds once per stat point: destroyChance 0.1, increase 0.5 and
				// stat 2 give 0.1, then 0.15, then 0.225.
				for (int i = 0; i < view.roleSystem.GetStat(view.settings.alterStat); i++)
				{
					chance += chance * view.settings.alterAdditionalDestroyChance;
				}
				// Each alter hit rolls on its own. The effect template is looked up once when this
				// handler is added, and each success gets its own copy.
				if(Random.value<= chance)
				enemy.StartCoroutine(AltEX(new Effect(effect), enemy));
			}
		);
	}

	private IEnumerator AltEX(Effect effect, Enemy enemy)
	{
		
		AchievementManager.Instance.AddStacksToAchievement ("FIELD_TRIP_ACH", 1, false);
		effect.StartEffect(enemy.transform.position, 0);
		// The effect plays for half a second before the enemy is removed or damaged.
		yield return new WaitForSeconds (0.5f);
		if (!enemy.GetComponent<BossView> ()) {
			Combat.Manager.enemyFormationView.exploseEnemy (enemy);
		} else {
			// Bosses are not exploded; they take 15% of their maximum health instead, so 1000
			// maximum health gives 150 damage.
			enemy.GetComponent<BossView> ().TakeDamage (new TakeDamageVO (view.ship.gameObject, enemy.gameObject, enemy.GetComponent<HealthPoint> ().maxHeathPoints*0.15f));
		}
		Common.manager.SFXManager.PlaySound (Common.manager.SFXManager.playerSpecial.powerSFX.exodusDestroyingHit);
	}


	protected override void MainProjectileActionWhenCollideWithEnemyShip(Collider2D col, Projectile projectile)
	{
		Combat.Manager.enemyFormationView.TakeDamage (view.ship.gameObject, col.gameObject, GetDamage(view.mainProjectile.baseDamage));
		TeleportShip (col.GetComponent<Enemy> ());
		projectile.Destroy();
	}

	private void TeleportShip(Enemy enemy)
	{
		// Moves the enemy by a direction vector times verticalDistanceForAlterEX. For example, a
		// red enemy with distance 2 moves 2 units up.
		enemy.transform.position += GetDirection(enemy) * view.settings.verticalDistanceForAlterEX;
	}
	private Vector3 GetDirection(Enemy enemy)
	{
		Vector3 returner;
		switch (enemy.shipColor) {
		case EnemyColor.blue:
			returner = Vector3.down;
			break;
		case EnemyColor.green:
			returner = Vector3.right;
			break;
		case EnemyColor.red:
			returner = Vector3.up;
			break;
		case EnemyColor.yellow:
			returner = Vector3.left;
			break;
		default:
			// Any other colour gets x and y of 0 or 1 each, so the shift is none, right, up or
			// diagonal.
			returner = new Vector3(Random.Range(0,2),Random.Range(0,2));
			break;
		}
		return returner;
	}


	protected override void AlterProjectileActionWhenCollideWithEnemyShip(Collider2D col, Projectile projectile)
	{
		// Invokes every handler added to alterAction, so after AlternativeEX one hit both phases
		// the enemy out and rolls the destroy chance.
		view.alterAction (col.GetComponent<Enemy> ());
		GameObject.Destroy (projectile.gameObject);
	}

	private IEnumerator AlterDebuff(Enemy enemy)
	{
		if (enemy == null) {
			yield break;
		}
		var col = enemy.GetComponent<Collider2D> ();
		var sprites = enemy.GetComponentsInChildren<SpriteRenderer> ();

		// Size and offset are taken before the collider is disabled. The overlap box later uses
		// them at the enemy's current position.
		var size = col.bounds.size;
		var offset = col.offset;
		var modifier = new FireModifier();
		var movement = enemy.GetComponent<EnemyMovement> ();
		enemy.AddFireModifier(modifier);
		movement.AddSpeedModifier (view.speedModifier);
		// With its collider off, the enemy cannot be hit and is not found by its own later box
		// cast.
		col.enabled = false;
		enemy.StartCoroutine(Fade(0.5f, 1, 0.25f, enemy.GetComponentsInChildren<SpriteRenderer>()));
		enemy.enabled = false;
		// The wait scales linearly: 4 seconds, additional 0.25 and stat 2 give 4 + 4*0.5 = 6
		// seconds.
		yield return new WaitForSeconds(view.settings.alterDebuffTime + view.settings.alterDebuffTime*(view.settings.alterAdditionalDebuffTime*view.roleSystem.GetStat(view.settings.alterDebuffTimeStat)));
		// If the enemy was destroyed or deactivated during the wait, nothing is restored.
		if (enemy == null || !enemy.gameObject.activeSelf) {
			yield break;
		}
		// A zero-length box cast on the Enemy layer runs every frame. The enemy is restored only
		// once no other enemy overlaps its area.
		while (true)
		{
			
			var hit = Physics2D.BoxCast(enemy.transform.position+(Vector3)offset, size, 0, Vector2.zero,0,view.enemyMask);
			if (!hit) {
				break;
			}
			yield return null;
		}
		col.enabled = true;
		enemy.StartCoroutine(Fade(0.5f, 0.25f, 1, enemy.GetComponentsInChildren<SpriteRenderer>()));
		enemy.enabled = true;
		enemy.RemoveFireModifier (modifier);
		movement.RemoveSpeedModifier(view.speedModifier);
	}

	/// <summary>
	/// Lerps alpha from startPoint to endPoint over time seconds and keeps each renderer's RGB.
	/// Lerp clamps, so the last frame lands on endPoint: from 1 to 0.25 over 0.5 s, alpha is 0.625
	/// at 0.25 s. If any renderer is destroyed, the whole fade stops.
	/// </summary>
	private IEnumerator Fade (float time,float startPoint,float endPoint, SpriteRenderer[] objects)
	{
		int maxIndex = objects.Length;
		Color[] startColors = new Color[maxIndex];
		for (int i = 0; i < maxIndex; i++)
		{
			startColors[i] = objects[i].color;
		}
		var lastTime = 0f;
		while (lastTime<time)
		{
			yield return null;
			lastTime += Time.deltaTime;
			var colorA = Mathf.Lerp(startPoint, endPoint, lastTime/time);
			for (int i = 0; i < maxIndex; i++)
			{
				if(objects[i])
				{
					startColors[i].a = colorA;
					objects[i].color = startColors[i];
				}
				else
				{
					yield break;
				}
			}
		}
	}
}
