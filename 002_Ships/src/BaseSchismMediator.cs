/*
 * Runs the Schism power. The main shot raycasts straight up and grabs the first enemy it hits. It
 * then holds the enemy still and drags it along x with the player, while a beam effect follows it.
 * The mediator starts several coroutines and collects every teardown step in view.breakAction,
 * which clears itself at the end. Key release, losing the enemy, running out of energy or the
 * ship's destruction each call breakAction. While the enemy is held, its collisions with
 * matching-color enemies deal damage based on how far it was dragged. The alternate shot fires a
 * projectile tinted to the current color. A same-color hit on a non-boss enemy explodes that enemy
 * and spawns two drones, each with half its health.
 */
using System.Collections;
using System.Collections.Generic;
using Achievements;
using static Common;
using RoleSystem;
using Settings;
using Ships;
using UnityEngine;
using Weapons;
using static Weapons.Power;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class BaseSchismMediator : BasePowerMediator
{
	protected Schism view;
	/// <summary>
	/// Holds the enemy grabbed by the last beam; OnCollisionAction checks collisions against it.
	/// </summary>
	private EnemyMovement enemy;

	protected virtual void RegisterPower()
	{
		base.RegisterPower(view);
	}
	
	protected override void GetAdditionalSettings(WeaponSetup settings)
	{
		view.settings = settings.additionalWeaponSetup.schism;
		view.enemyMask = LayerMask.GetMask("Enemy");
		view.speedModifier = new Schism.SpeedModifier(gameObject);
		// A multiply modifier with factor 0, added to the grabbed enemy alongside speedModifier
		// and removed in BreakTheRay.
		view.stopModifier = new EnemyMovement.MultiplySpeedModifier(0, gameObject);
		view.hud = GameObject.FindObjectOfType<HUDManager>().AddColorHUDComponent();
		view.beamEffect = Combat.Manager._settings.effectManager.manager.GetEffectByName("SchismMainBeam", EffectManager.EffectHolder.Player);
		view.beamSFX = ShipConstructor.CreateLoopSource(gameObject, Common.manager.SFXManager.source, Common.manager.SFXManager.playerSpecial.powerSFX.schismBeam);
		view.effectCreateEnemy = Combat.Manager._settings.effectManager.manager.GetEffectByName("SpawnEnemy", EffectManager.EffectHolder.Enemy);
		// Ends any active beam when the ship is destroyed.
		view.ship.DestroySignal.AddListener(() =>
		{
			if (view.breakAction != null)
				view.breakAction();
		});
	}

	protected override void StartRegister()
	{
		base.StartRegister();
		var th = transform.parent.GetComponent<Thrones.Throne>();
		// Reads the throne's speed when called, so MainEX damage uses the speed at the moment of
		// collision.
		view.getSpeed = () => th.currentSpeed;
	}

	#region MainShoot

	protected override void FirstShoot()
	{
		// A non-null breakAction means a beam is already active, so no second beam can start.
		if (!view.ship.blockEquipment[view.GetType()+"Main"] && view.breakAction == null && view.energy.SpendEnergy(view.mainProjectile.shotCost))
		{

			view.mainShoot();
			
			if(view.playerSFX != null)
			{
				Common.manager.SFXManager.PlaySound(view.playerSFX.mainMode.GetMissleSound());
			}
		}
		
		
	}

	private void OnCollisionAction(GameObject en1, GameObject en2)
	{
		if (enemy != null)
		{
			EnemiesCollisionHit(en1, en2, enemy.gameObject);
		}
	}

	public override void MainShoot(ProjectileVO vo)
	{
		// Casts up to 1000 units upward from the parent on the enemy layer; if nothing is hit, no
		// beam starts.
		var hit = Physics2D.Raycast(this.transform.parent.position, Vector3.up, 1000, view.enemyMask);
		
		if (hit.collider != null)
		{
			enemy = hit.collider.GetComponent<EnemyMovement>();
			enemy.AddSpeedModifier(view.stopModifier);
			Combat.OnEnemiesCollision.AddListener(OnCollisionAction);
			// Unhooked until teardown restores it through breakAction.
			view.mainShoot -= view.MainShoot;
			var beam = InstantiateBeam(enemy.transform);
			// Runs on the enemy, so BreakTheRay stops it with enemy.StopCoroutine rather than on
			// this mediator.
			var enemyVelRoutine = enemy.StartCoroutine(SetEnemyVelocity(enemy));
			var setBeamTransformRoutine = StartCoroutine(SetBeamTransform(beam, enemy.transform));
			var checkButtonRoutine = StartCoroutine(CheckForButton());
			var decreaseEnemyRoutine = StartCoroutine(DecreaseEnergy());
			view.beamSFX.Play();
			view.ship.animFighter.SetBool("FireLoop", true);

			// The teardown steps run in the order they were added, and the last one sets
			// breakAction to null so FirstShoot can fire again.
			view.breakAction += () => BreakTheRay(beam, enemy, enemyVelRoutine,OnCollisionAction);
			view.breakAction += () => view.mainShoot = view.MainShoot;
			view.breakAction += () => StopCoroutine(setBeamTransformRoutine);
			view.breakAction += () => StopCoroutine(checkButtonRoutine);
			view.breakAction += () => StopCoroutine(decreaseEnemyRoutine);
			view.breakAction += () => view.beamSFX.Stop();
			view.breakAction += () => view.ship.animFighter.SetBool("FireLoop",false);
			view.breakAction += () => view.breakAction = null;
		}
	}

	#endregion

	#region AlterShoot

	protected override void SecShoot()
	{
		if (!view.ship.blockEquipment[view.GetType()+"Alter"] && view.energy.SpendEnergy(view.alterProjectile.shotCost))
		{
			
			if(view.playerSFX != null)
			{
				Common.manager.SFXManager.PlaySound(view.playerSFX.alterMode.GetMissleSound());
			}
			
			view.alterShoot();
			FireAnim();
		}
	}

	public override void AlterShoot(ProjectileVO vo)
	{
		var color = view.getColor;
		var returnObject = new PoolProjectileVo(view.settings.alterProjectile, transform);
		Combat.CreateProjectileSignal.Dispatch(returnObject);
		Projectile projectile = returnObject.newProjectile;
		projectile.hitEffect = view._alterProjectileHitEffect;
		projectile.isRight = view.IsRight;
		projectile.SetColor(color, false);
		// The object is inactive while its particle gradients are edited, and is reactivated
		// after.
		projectile.gameObject.SetActive(false);
		
		var colorHSB = new HSBColor(ColorGiver.GetColor(color));
		var partSystems = projectile.GetComponentsInChildren<ParticleSystem>();
		foreach (var item in partSystems)
		{
			var colorModule = item.colorOverLifetime;
			var gradient = colorModule.color.gradient;
			var colorChangeKeysCount = gradient.colorKeys.Length;
			var tmpChangeKeys = new GradientColorKey[colorChangeKeysCount];

			// Each key keeps its saturation and brightness and takes only the hue of the
			// projectile's color.
			for (var i = 0; i < colorChangeKeysCount; i++)
			{
				var key = gradient.colorKeys[i];
				var changingKeyColor = new HSBColor(key.color);
				changingKeyColor.h = colorHSB.h;
				key.color = changingKeyColor.ToColor();
				tmpChangeKeys[i] = key;
			}

			// The edited gradient is assigned back into the module so the particle system uses it.
			gradient.SetKeys(tmpChangeKeys, gradient.alphaKeys);
			colorModule.color = gradient;
		}
		projectile.gameObject.SetActive(true);
		
		projectile.SetProjectileUp(transform.position);
		projectile.GetComponent<Rigidbody2D>().velocity = Vector3.up * view.alterProjectile.speed;
		projectile.SetColorHSV(color, projectile.transform.GetChild(0));
		projectile.SetColorHSV(color, projectile.transform.GetChild(0).GetChild(0));

		vo.projectile = projectile;
	}
	
	#endregion

	private IEnumerator<WaitForFixedUpdate>  SetBeamTransform(Transform beam, Transform enemy)
	{
		var beamTop = beam.GetChild(0).GetChild(0);

		// Pins the beam tip to the enemy every physics step; once the enemy is destroyed or
		// inactive, the beam is torn down.
		while (enemy && enemy.gameObject.activeSelf)
		{
			beamTop.position = enemy.position;
			var rotation = Quaternion.AngleAxis(GetRotationAngle(transform, enemy.transform.position), transform.forward);
			beam.transform.rotation = rotation;
			yield return new WaitForFixedUpdate();
		}
		view.breakAction();
	}

	private Transform InstantiateBeam(Transform enemyPos)
	{
		PoolObjectVO vo = new PoolObjectVO(view.beamEffect.gameObject, transform.position, this.transform.rotation);
		ReuseObjectInPoolSignal.Dispatch(vo);
		var beamInstance = vo.newGameObject.transform;
		beamInstance.SetParent(transform);
		beamInstance.GetChild(0).GetChild(0).position = enemyPos.position;

		var rotation = Quaternion.AngleAxis(GetRotationAngle(transform, enemyPos.transform.position), transform.forward);
		beamInstance.transform.rotation *= rotation;
		
		return beamInstance;
	}
	
	/// <summary>
	/// Returns the signed angle in degrees from obj's up vector to the target. Up (0,1) is 90°, a
	/// target to the right is 0°, and DeltaAngle gives -90.
	/// </summary>
	private float GetRotationAngle(Transform obj, Vector3 pointToLookAt)
	{
		var direction = obj.transform.up;
		var vectorToTarget = pointToLookAt - obj.transform.position;
		var angle = Mathf.Atan2(vectorToTarget.y, vectorToTarget.x) * Mathf.Rad2Deg;
        var currentAngle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
        return Mathf.DeltaAngle(currentAngle, angle);
	}
	
	private IEnumerator<WaitWhile> CheckForButton()
	{
		var actions = Controls.Instance.controlActions;
		// Same key choice as the Purgatory alternate shot, but using the main-power keys;
		// leftPower is used if the chosen key is not held.
		var tryKey = CombatPlayerHotKeyView.IsSwitchPower 
			? (view.IsRight ? actions.rightMainPower : actions.leftMainPower) 
			: (view.IsRight ? actions.leftMainPower : actions.rightMainPower);
		if (!tryKey.IsPressed)
			tryKey = actions.leftPower;
		// Waits until the key is released or attacks become blocked.
		yield return new WaitWhile(() => !tryKey.WasReleased && !view.ship.blockAttackController);
		view.breakAction();
	}
	
	private IEnumerator<WaitForFixedUpdate> SetEnemyVelocity(EnemyMovement enemy)
	{
		var current = view.transform;
		var currentX = view.transform.position.x;
		var enemyBody = enemy.GetComponent<Rigidbody2D>();
		view.speedModifier.value = 0;
		enemy.AddSpeedModifier(view.speedModifier);

		while (enemy && current)
		{
			yield return new WaitForFixedUpdate();

			var x = view.transform.position.x;
			// Adds the player's x travel since currentX was last updated; this total scales the
			// collision damage.
			view.distance += Mathf.Abs(currentX - x);
			var pos = enemy.transform.position;
			if (pos.x != view.transform.position.x)
			{
				// Sets the x speed needed to close the gap in one step. Player x 2, enemy x 1 and
				// fixedDeltaTime 0.02 give 50.
				view.speedModifier.value = (x - pos.x) / Time.fixedDeltaTime;
				enemy._Recalculate();
				currentX = x;
			}

			
		}
		
		
		view.breakAction();
		
	}

	/// <summary>
	/// Charges shotCost once per second while the beam is held and ends the beam when energy runs
	/// out.
	/// </summary>
	private IEnumerator<WaitForSeconds> DecreaseEnergy()
	{
		while (true)
		{
			yield return new WaitForSeconds(1);
			if(!view.energy.SpendEnergy(view.mainProjectile.shotCost))
				view.breakAction();
		}
	}

	private void BreakTheRay(Transform beam, EnemyMovement enemy, Coroutine routine, 
		System.Action<GameObject, GameObject> action)
	{
		// Stops every coroutine started on this mediator, including the beam, button and energy
		// routines.
		StopAllCoroutines();
		Combat.OnEnemiesCollision.RemoveListener(action);
		view.distance = 0;
		if (beam)
		{
			view.Destroy(beam.gameObject);
		}
		// The routine and modifiers are removed only if the enemy still exists.
		if (enemy)
		{
			enemy.StopCoroutine(routine);
			enemy.RemoveSpeedModifier(view.speedModifier);
			enemy.RemoveSpeedModifier(view.stopModifier);
		}
	}
	
	private void CreateEnemy(float x, float y, int enemiesCount, Enemy enemy, float health)
	{
		var newEffect =new Effect( view.effectCreateEnemy);
		newEffect.StartEffect(enemy.transform.position + new Vector3(x, y, 0), 0, null);
		
		// Spawns a pooled drone at the given offset from the enemy; its health is set by
		// SetHeathPoint, which runs on GameManager.
		var returnObject = new PoolEnemyVO(view.settings.dronesShips.enemies[enemiesCount],
			enemy.transform.position + new Vector3(x, y, 0), enemy.transform.rotation, 0 ,en => { GameManager.instance.StartCoroutine(SetHeathPoint(en, health)); });
		Combat.CreateEnemySignal.Dispatch(returnObject);
	}

	private IEnumerator SetHeathPoint(Enemy en, float health)
	{
		var collider = en.GetComponent<Collider2D>();
		// The drone has no collider until its health component is ready and has a positive value,
		// after at least 0.3 s.
		collider.enabled = false;
		yield return new WaitForSeconds(0.3f);
		yield return new WaitWhile(() => !en.healthPoint);	
		yield return new WaitWhile(() => en.healthPoint._healthPoints <= 0);
		en.healthPoint.SetHealthPointUp(en.healthPoint.maxHeathPoints, health);
		en.hpBarEnemy.SetHP(health);
		collider.enabled = true;
		Combat.Manager.enemyFormationView.TakeDamage(view.ship.gameObject, en.gameObject, 0);
	}
	
	#region PowerEX

	protected override void MainEX()
	{
		view.mainCollisionAction += (en, points) =>
		{
			// Caps the dragged distance at 4. With damageForMovementPoint 10, movementPoint 2,
			// speedMultiplier 0.5 and speed 3, the damage is 10·2·0.5·3 = 30 before GetDamage.
			if (points > 4)
				points = 4;
			
			Common.manager.SFXManager.PlaySound(view.playerSFX.mainMode.GetHitSound());
			
			var dmg = view.settings.damageForMovementPoint * (points / view.settings.movementPoint) * view.settings.speedMultiplier * view.getSpeed();
			// Stamps 0.5 s ahead in lastTimeCollision.
			view.lastTimeCollision = Time.time + 0.5f;
			if (Combat.Manager.enemyFormationView.TakeDamage(view.ship.gameObject, en, GetDamage(dmg)))
			{
				AchievementManager.Instance.AddStacksToAchievement("MAGNETIC_PERSONALITY_ACH",1);
			}
			
		};
	}

	protected override void AlternativeEX()
	{
		view.alterCollisionAction += (en) => 
		{
			Common.manager.SFXManager.PlaySound(Common.manager.SFXManager.enemiesSpecial.teleport);
			// Pushes the enemy down by d·(1 + multiply·stat); d 2, multiply 0.5 and stat 2 give 4
			// units.
			en.transform.position += Vector3.down *
			                         (view.settings.verticalDistanceForAlterEX + view.settings.verticalDistanceForAlterEX * view.settings.verticalDistanceMultiply * view.roleSystem.GetStat(view.settings.alterStat));
		};
	}

	#endregion

	protected override void AlterProjectileHitEffect(Projectile proj)
	{

	}
	
	protected override void MainProjectileActionWhenCollideWithEnemyShip(Collider2D col, Projectile projectile)
	{

	}

	private void EnemiesCollisionHit(GameObject enemy1, GameObject enemy2, GameObject takenEnemy)
	{
		if (enemy1 == null || enemy2 == null || takenEnemy == null 
		    || !enemy1.activeSelf || !enemy2.activeSelf || !takenEnemy.activeSelf)

			return;
		var en1 = enemy1.GetComponent<Enemy>();
		var en2 = enemy2.GetComponent<Enemy>();
		var en3 = takenEnemy.GetComponent<Enemy>();
		// Acts only when the first enemy is the one currently held by the beam.
		if (en1 && en3 && en1 == en3 && en2 && view.mainCollisionAction != null)
		{
			// Matching colors, or a purple enemy on either side, damage both enemies by the
			// dragged distance, and the distance then restarts from 0.
			if(en1.shipColor == en2.shipColor || en1.shipColor == EnemyColor.purple || en2.shipColor == EnemyColor.purple)
			{
				view.mainCollisionAction(enemy1, view.distance);
				view.mainCollisionAction(enemy2, view.distance);
				view.distance = 0;
			}
		}
	}
	
	protected override void AlterProjectileActionWhenCollideWithEnemyShip(Collider2D col, Projectile projectile)
	{
		var enemy = col.GetComponent<Enemy>();

		if (enemy && !enemy.GetComponent<BossView>())
		{
			if (projectile.color == enemy.shipColor || enemy.shipColor == EnemyColor.purple)
			{
				// The int Random.Range excludes its upper bound, so any drone in the list may be
				// chosen.
				var ind = Random.Range(0, view.settings.dronesShips.enemies.Count);
				// In tutorial combat, an index of 15 is replaced by 14.
				if (Common.manager.gameManager.CurrentType == CombatType.TutorialCombat && ind == 15)
					ind--;
				// Two drones appear below the enemy, one on each side, each with half its current
				// health; 80 HP gives 40 each.
				CreateEnemy(view.settings.alterTeleportDistance, -view.settings.alterTeleportDistance,
					ind, enemy, enemy.GetComponent<HealthPoint>()._healthPoints / 2);
				
				ind = Random.Range(0, view.settings.dronesShips.enemies.Count);
				if (Common.manager.gameManager.CurrentType == CombatType.TutorialCombat && ind == 15)
					ind--;
				CreateEnemy(-view.settings.alterTeleportDistance, -view.settings.alterTeleportDistance, 
					ind, enemy, enemy.GetComponent<HealthPoint>()._healthPoints / 2);
				
				Combat.Manager.enemyFormationView.exploseEnemy(enemy);
			}
		}

		// The projectile is destroyed whether or not an enemy was split.
		projectile.Destroy();
	}
}
