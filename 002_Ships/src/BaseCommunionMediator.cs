/*
 * Fires the Communion weapon's two projectiles and resolves their hits on enemies.
 * GetAdditionalSettings must run before any shot, because it builds the damage delegate, the stat
 * changers and the per-projectile hit counters that the shoot and collision methods read. Alter
 * projectiles mark each enemy they touch through the shared communion debuff command, and they
 * steer in a direction set by the colour of nearby enemies. A main projectile that then hits a
 * marked enemy damages every marked enemy that is still active, not only the one it struck.
 */
using System.Collections;
using System.Collections.Generic;
using Ships;
using UnityEngine;
using Weapons;
using Achievements;

public class BaseCommunionMediator:BasePowerMediator {

	protected Communion view;

	protected virtual void RegisterPower() {
		base.RegisterPower (view);
	}

	protected override void GetAdditionalSettings(WeaponSetup settings)
	{
		view.settings = settings.additionalWeaponSetup.communion;
		// Damage scales with current energy: energy 50, bonusPart 0.2 and baseDamage 10 pass 20 to
		// GetDamage. The null check keeps a second setup from adding another handler to the
		// delegate.
		if (view.mainDamage == null) {
			view.mainDamage += () => {
				return GetDamage(view.energy.energy * view.settings.bonusPart + view.mainProjectile.baseDamage);
			};
		}
		// Assigned, so repeated setup keeps the configured debuff duration.
		view.alterDebuffTime = view.settings.debuffTime;
		view.statChanger = new RoleSystem.SimpleStatMultilier(view.settings.debuffDecreasePart);
		// The multiplier is 1 minus the armor stat as a percent, so armor 25 gives 0.75.
		view.armorStatChanger = new RoleSystem.SimpleStatMultilier(1 - view.ship.GetComponent<RoleSystem.RoleSystemInstance>().ShipStats[RoleSystem.RoleSystemInstance.CalculatedStats.Armor.ToString()]._value*0.01f);
		view.communionAlterDebuff = Combat.Manager._settings.effectManager.manager.GetEffectByName("CommunionAlterDebuff", EffectManager.EffectHolder.Enemy);
		// Both dictionaries are replaced on every setup, which drops any earlier entries.
		view.debuffedShips = new Dictionary<Enemy, Coroutine>();
		view.enemyMask = LayerMask.GetMask("Enemy");
		view.counters = new Dictionary<int, int>();
	}

	protected override void StartRegister ()
	{
		base.StartRegister ();
		view.hp = transform.parent.GetComponent<HealthPoint> ();
	}

	public override void SetUp (bool isFirst)
	{
		base.SetUp (isFirst);
		view._mainProjectileHitEffect = view.settings.mainHit;
	}

	protected override void FirstShoot()
	{
		// The block check runs first, so a blocked weapon spends no energy. Energy is spent only
		// when the shot actually fires.
		if(!view.ship.blockEquipment[view.GetType() + "Main"] && view.energy.SpendEnergy(view.mainProjectile.shotCost)) { 
			view.mainShoot().isRight = view.IsRight;
			if (view.playerSFX != null) {
				Common.manager.SFXManager.PlaySound (view.playerSFX.mainMode.GetMissleSound ());
			}
			FireAnim();
		}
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
		projectile.isRight = view.IsRight;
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
		projectile.isRight = view.IsRight;
		// The steering coroutine runs on the projectile itself, so it ends when the projectile is
		// deactivated.
		projectile.StartCoroutine (CheckEnemyShip (projectile));
		// A pooled projectile can come back with the same instance ID, so an existing count is
		// reset to 0 rather than added again, which would throw.
		if (!view.counters.ContainsKey (projectile.GetInstanceID ())) {
			view.counters.Add(projectile.GetInstanceID(),0);
		} else {
			view.counters [projectile.GetInstanceID ()] = 0;
		}
		vo.projectile = projectile;
	}

	protected override void SecShoot()
	{
		// The alter cost is sent as damage from the ship to itself. The shot fires only if
		// TakeDamageByPowers accepts it, and a blocked weapon pays nothing.
		TakeDamageVO vo = new TakeDamageVO(view.ship.gameObject, view.ship.gameObject, view.alterProjectile.shotCost,EffectManager.EffectHolder.Player,false,"");

		if (!view.ship.blockEquipment[view.GetType() + "Alter"]&& Combat.Manager.damageManager.TakeDamageByPowers(vo)) {
			if (view.playerSFX != null) {
				Common.manager.SFXManager.PlaySound (view.playerSFX.alterMode.GetHitSound ());
			}
			view.alterShoot();
		FireAnim();
		}
	}

	protected override void MainEX()
	{

	}

	protected override void AlternativeEX()
	{
		// Debuff time grows linearly with the stat: debuffTime 4, increaser 0.25 and stat 2 give 4
		// + 4*0.25*2 = 6.
		view.alterDebuffTime = view.settings.debuffTime + view.settings.debuffTime * view.settings.alterEXDebuffIncreaser * view.roleSystem.GetStat(view.settings.alterStat);
	}


	protected override void MainProjectileActionWhenCollideWithEnemyShip(Collider2D col, Projectile projectile)
	{
		// Membership is checked in the shared command's dictionary, not in view.debuffedShips.
		if (Combat.communionAlterDebuffCommand.debuffedShips.ContainsKey (col.gameObject.GetComponent<Enemy> ())) {
			List<Enemy> remover = new List<Enemy> ();
			foreach (var elem in Combat.communionAlterDebuffCommand.debuffedShips) {
				if (elem.Key && elem.Key.gameObject.activeSelf) {
					// mainDamage is evaluated once per ship, so each marked enemy takes damage
					// based on the energy at that moment.
					Combat.Manager.enemyFormationView.TakeDamage (view.ship.gameObject, elem.Key.gameObject, view.mainDamage ());
				} else {
					// Destroyed or inactive entries are collected here and removed after the loop,
					// because removing from a Dictionary while enumerating it throws.
					remover.Add (elem.Key);	
				}
			}
			foreach (var elem in remover) {
				Combat.communionAlterDebuffCommand.debuffedShips.Remove (elem);
			}
		} else {
			Combat.Manager.enemyFormationView.TakeDamage (view.ship.gameObject, col.gameObject, view.mainDamage ());
		}
		view.Destroy(projectile.gameObject);
		if (Combat.communionAlterDebuffCommand.debuffedShips.Count >= 10) {
			AchievementManager.Instance.AddStacksToAchievement ("GOOD_COFFEE_ACH", 1, false);
		}
	}


	protected override void AlterProjectileActionWhenCollideWithEnemyShip(Collider2D col, Projectile projectile)
	{
		var enemy = col.GetComponent<Enemy> ();
		Combat.communionAlterDebuffCommand.AddDebuff(view, col);
		// Each enemy hit raises the projectile's count. Hits 1 to 12 let it continue, and the 13th
		// destroys it. A projectile with no count entry is destroyed on its first hit.
		if (view.counters.ContainsKey (projectile.GetInstanceID ())) {
			view.counters [projectile.GetInstanceID ()]++;
			if (view.counters [projectile.GetInstanceID ()] > 12) {
				projectile.Destroy ();
				return;
			}
		} else {
			projectile.Destroy ();
		}
	}

	IEnumerator CheckEnemyShip (Projectile projectile)
	{
		while (projectile.gameObject.activeSelf) {
			// A zero-length circle cast at the collider's radius works as an overlap test. Each
			// enemy found overwrites the velocity, so the last one in the results decides the
			// heading. The check repeats every 0.5 seconds.
			var colliders = Physics2D.CircleCastAll(projectile.transform.position, projectile.GetComponent<CircleCollider2D>().radius, Vector2.zero);
			foreach (var hit in colliders) {
				if (hit.collider.GetComponent<Enemy> ()) {
					projectile.GetComponent<Rigidbody2D> ().velocity = view.GetVelocityVector((int)GetDirection(hit.collider.GetComponent<Enemy> ()) * 90, view.alterProjectile.speed);
				}
			}
			yield return new WaitForSeconds (0.5f);
		}
	}

	/// <summary>
	/// Maps enemy colour to a Directions value; its integer times 90 is the angle passed to
	/// GetVelocityVector. Any other colour picks one of the values 0 to 3 at random, because the
	/// integer Random.Range excludes its upper bound.
	/// </summary>
	private Directions GetDirection(Enemy enemy)
	{
		Directions returner;
		switch (enemy.shipColor) {
		case EnemyColor.blue:
			returner = Directions.Down;
			break;
		case EnemyColor.green:
			returner = Directions.Right;
			break;
		case EnemyColor.red:
			returner = Directions.Up;
			break;
		case EnemyColor.yellow:
			returner = Directions.Left;
			break;
		default:
			returner = (Directions)Random.Range (0, 4);
			break;
		}
		return returner;
	}

}
