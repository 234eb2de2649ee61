/*
 * Runs the Purgatory power, whose main and alternate shots work together through one shared cloud.
 * The main shot drops a colored projectile from the top edge of the screen at the player's x. It
 * damages enemies whose color matches, and while a cloud exists it moves the hit enemy into the
 * cloud. The alternate shot rises without a working collider, then turns into a cloud when the key
 * is released or it nears the top of the screen. Each physics step the cloud hits enemies that
 * newly entered it, with damage that scales with current energy. After a short delay it shifts
 * their color one step. The shared fields on view (cloudInstance, isCloudInstantiateThisFrame,
 * wasInsideCloud) track the single live cloud.
 */
using System.Collections;
using System.Collections.Generic;
using static Common;
using Ships;
using UnityEngine;
using Weapons;
using static Weapons.Power;

public class BasePurgatoryMediator : BasePowerMediator
{
	protected Purgatory view;
	
	protected virtual void RegisterPower()
	{
		base.RegisterPower(view);
	}
	
	protected override void GetAdditionalSettings(WeaponSetup settings)
	{
		// Also routes "EnemyBonus" collisions for this side into the same cloud-hit logic that
		// PenanceDamage uses.
		Combat.Manager.collisionManager.AddListener("EnemyBonus", CloudActionWhenCollideWithEnemyShip,
			view.IsRight ? PowerLocation.RightPower : PowerLocation.LeftPower, pr => {});
		view.settings = settings.additionalWeaponSetup.purgatory;
		
		view.colorHUD = GameObject.FindObjectOfType<HUDManager>().AddColorHUDComponent();
		// Gives alterEX a subscriber, so the direct call in CloudActionWhenCollideWithEnemyShip
		// never invokes a null delegate.
		view.alterEX += () => {};
		view.enemyMask = LayerMask.GetMask("Enemy");
	}

	protected override void StartRegister()
	{
		base.StartRegister();
		view.currentSoul = transform.parent.GetComponent<Souls.Soul>();
	}

	#region MainShoot

	protected override void FirstShoot()
	{
		if (!view.ship.blockEquipment[view.GetType()+"Main"] && view.energy.SpendEnergy(view.mainProjectile.shotCost))
		{
			view.mainShoot().isRight = view.IsRight;
			
			if(view.playerSFX != null)
			{
				Common.manager.SFXManager.PlaySound(view.playerSFX.mainMode.GetMissleSound());
			}
			
			FireAnim();
		}
	}

	public override void MainShoot(ProjectileVO vo)
	{
		// The spawn point uses the player's x and the world y of the screen's top edge, so the
		// shot falls onto the enemies from above.
		var spawnPos = new Vector3(view.transform.position.x, GameManager.instance.topLeft.y);
		var returnObject = new PoolProjectileVo(view.settings.mainProjectile, spawnPos, Quaternion.identity);
		Combat.CreateProjectileSignal.Dispatch(returnObject);
		Projectile projectile = returnObject.newProjectile;
		projectile.hitEffect = view._mainProjectileHitEffect;
		projectile.needSetColor = true;
		projectile.SetProjectileUp(spawnPos);
		projectile.transform.parent = view.bulletsParent;
		projectile.GetComponent<Rigidbody2D>().velocity = Vector3.down * view.mainProjectile.speed;
		
		var color = view.getMainColor;
		// These lines assume the prefab has a first child with at least two children of its own;
		// otherwise GetChild throws.
		projectile.SetColorHSV(color, projectile.transform.GetChild(0).GetChild(0));
		projectile.SetColorHSV(color, projectile.transform.GetChild(0).GetChild(1));
		projectile.SetColor(color, true);

		vo.projectile = projectile;
	}

	#endregion

	#region AlterShoot

	public override void AlterShoot(ProjectileVO vo)
	{
		// Destroying the old cloud also ends its PenanceDamage coroutine, because that coroutine
		// runs on the cloud, so at most one cloud stays active.
		if (view.cloudInstance)
			Object.Destroy(view.cloudInstance.gameObject);
		var returnObject = new PoolProjectileVo(view.settings.alterProjectile, transform);
		Combat.CreateProjectileSignal.Dispatch(returnObject);
		Projectile projectile = returnObject.newProjectile;
		projectile.hitEffect = view._alterProjectileHitEffect;
		projectile.SetProjectileUp(transform.position);
		projectile.transform.parent = view.bulletsParent;
		projectile.GetComponent<Rigidbody2D>().velocity = Vector3.up * view.alterProjectile.speed;
		StartCoroutine(CheckForAlterButton(projectile));	

		vo.projectile = projectile;
	}

	private IEnumerator CheckForAlterButton(Projectile proj)
	{
		// With its collider off, the rising projectile produces no collision callbacks, and the
		// cloud is spawned from this coroutine.
		proj.GetComponent<Collider2D>().enabled = false;
		// While AternativeShoot is unhooked, SecShoot skips firing whenever view.alterShoot is
		// left null.
		view.alterShoot -= view.AlternativeShoot;
		var actions = Controls.Instance.controlActions;
		// Picks the watched key. With switching on, the right power watches rightAlterPower. With
		// switching off, it watches leftAlterPower, and the left power does the reverse.
		var tryKey = CombatPlayerHotKeyView.IsSwitchPower 
			? view.IsRight ? actions.rightAlterPower : actions.leftAlterPower 
			: view.IsRight ? actions.leftAlterPower : actions.rightAlterPower;
		// If the chosen key was not pressed this frame, the release of rightPower ends the flight
		// instead.
		if (!tryKey.WasPressed)
			tryKey = actions.rightPower;
		// Resolves once the projectile's screen y passes 90% of the screen height (972 px on a
		// 1080 px screen) or the key is released.
		yield return new WaitUntil(() => 
			Camera.main.WorldToScreenPoint(proj.transform.position).y > Screen.height * 0.9f 
			? true : tryKey.WasReleased);
		// Skips spawning if InstantiateCloud already ran, for example from an enemy hit, and then
		// clears that flag for the next shot.
		if(!view.isCloudInstantiateThisFrame)
			InstantiateCloud(proj);
		view.alterShoot += view.AlternativeShoot;
		view.isCloudInstantiateThisFrame = false;
	}
	
	protected override void SecShoot()
	{
		if (!view.ship.blockEquipment[view.GetType()+"Alter"] && view.alterShoot != null && view.energy.SpendEnergy(view.alterProjectile.shotCost))
		{
			
			if(view.playerSFX != null)
			{
				Common.manager.SFXManager.PlaySound(view.playerSFX.alterMode.GetMissleSound());
			}
			
			view.alterShoot();
			FireAnim();
		}
	}

	private IEnumerator<WaitForFixedUpdate> PenanceDamage(BoxCollider2D cloud)
	{
		view.wasInsideCloud = new List<Collider2D>();
		// World centre of the collider: the offset is scaled by local scale and then moved by
		// position. Offset (0,1), scale (2,2) and position (5,3) give (5,5).
		var boxOrigin = Vector2.Scale(cloud.offset, (Vector2)cloud.transform.localScale) + (Vector2)cloud.transform.position;
		// Size (1,1) with cloudSize (2,3) gives a box of (2.4,3.6).
		var boxBounds = Vector2.Scale(cloud.size, view.settings.cloudSize) * 1.2f;
		// The collider is switched off, and hits are found only by the box cast below.
		cloud.enabled = false;
		var proj = cloud.GetComponent<Projectile>();
		while (true)
		{
			// With a distance of 0, the cast acts as an overlap test of the box.
			var enemies = Physics2D.BoxCastAll(boxOrigin, boxBounds, 0, Vector2.up, 0, view.enemyMask);
			var list = new List<Collider2D>();
			foreach (var en in enemies)
			{
				// An enemy is hit when it enters, not on every step it stays inside; leaving and
				// coming back hits it again.
				if(!view.wasInsideCloud.Contains(en.collider))
					CloudActionWhenCollideWithEnemyShip(en.collider, proj);
				list.Add(en.collider);
			}
			view.wasInsideCloud = list;
			yield return new WaitForFixedUpdate();
		}
	}

	private void InstantiateCloud(Projectile proj)
	{
		// A destroyed projectile tests false, so no cloud appears for it.
		if (proj)
		{
			Common.manager.SFXManager.PlaySound(Common.manager.SFXManager.playerSpecial.powerSFX.penanceCloudSpawn);
			var returnObject = new PoolProjectileVo(view.settings.cloud, transform);
			Combat.CreateProjectileSignal.Dispatch(returnObject);
			view.cloudInstance = returnObject.newProjectile;
			var position = Camera.main.WorldToScreenPoint(proj.transform.position);
			// Keeps the cloud's x between 10% and 90% of the screen width.
			if (position.x > Screen.width * 0.9f)
			{
				proj.transform.position = new Vector3(Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * 0.9f, 0)).x, 
					proj.transform.position.y, proj.transform.position.z);
			}
			else if (position.x < Screen.width * 0.1f)
			{
				proj.transform.position = new Vector3(Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * 0.1f, 0)).x,
					proj.transform.position.y, proj.transform.position.z);
			}
			view.cloudInstance.SetProjectileUp(proj.transform.position);
			view.cloudInstance.isRight = view.IsRight;
			view.cloudInstance.transform.SetParent(view.bulletsParent);
			view.isCloudInstantiateThisFrame = true;
			// The cloud is 1.2 times cloudSize, and z takes the x value.
			var cloudScale = new Vector2(view.settings.cloudSize.x * 1.2f, view.settings.cloudSize.y * 1.2f);
			
			
			view.cloudInstance.transform.localScale = new Vector3(cloudScale.x, cloudScale.y, cloudScale.x);

			// cloudSize (2,3) gives a scale of (2.4,3.6), so the wind radius and strength are
			// multiplied by 3.6.
			var cloudScaleMultiplier = Mathf.Max(cloudScale.x, cloudScale.y);

			foreach (var wind in view.cloudInstance.GetComponentsInChildren<WindZone>())
			{
				wind.radius *= cloudScaleMultiplier;
				wind.windMain *= cloudScaleMultiplier;
			}


			view.cloudInstance.StartCoroutine(PenanceDamage(view.cloudInstance.GetComponent<BoxCollider2D>()));
			Object.Destroy(proj.gameObject);
		}
	}
	
	
	#endregion

	#region PowerEX

	protected override void MainEX() {}
	
	/// <summary>
	/// Shortens time by percentForEX: a time of 10 with 0.2 returns 8.
	/// </summary>
	private float AddDebuff(Debuff debuff, bool flag, float time)
	{
		time -= time * view.percentForEX;
		
		return time;
	}
	
	protected override void AlternativeEX() {}

	private void CloudActionWhenCollideWithEnemyShip(Collider2D col, Projectile proj)
	{
		if (col.GetComponent<Ships.Enemy>())
		{
			ChangeColor(col.GetComponent<Ships.Enemy>());
		}
		view.alterEX();
		AlterProjectileHitEffect(proj);
		// Damage follows current energy and then grows by the stat. If GetDamage returns 50 for
		// energy 100 at 0.5, an additive 0.1 with stat 3 adds 15, giving 65.
		float bonus = GetDamage(view.energy.energy * view.settings.energyDamagePercent);
		bonus += bonus * view.settings.energyAdditiveDamagePercent * view.roleSystem.GetStat(view.settings.alterStat);
		Combat.Manager.enemyFormationView.TakeDamage(view.ship.gameObject, col.gameObject, bonus);
		// A single cloud hit of 500 or more adds one stack to the achievement.
		if (bonus >= 500)
		{
			Achievements.AchievementManager.Instance.AddStacksToAchievement("CLEANUP_PRINCESS_ACH",1);
		}
	}

	private void ChangeColor(Ships.Enemy enemy)
	{
		StartCoroutine(IChangeColor(enemy));
	}

	/// <summary>
	/// After 0.5 s the color moves red→green→blue→yellow→red; any other color, such as purple, is
	/// left as it is.
	/// </summary>
	private IEnumerator<WaitForSeconds> IChangeColor(Ships.Enemy enemy)
	{
		yield return new WaitForSeconds(0.5f);
		switch (enemy.shipColor)
		{
			case EnemyColor.red:
				enemy.setNewCrystal(EnemyColor.green);
				break;
			case EnemyColor.green:
				enemy.setNewCrystal(EnemyColor.blue);
				break;
			case EnemyColor.blue:
				enemy.setNewCrystal(EnemyColor.yellow);
				break;
			case EnemyColor.yellow:
				enemy.setNewCrystal(EnemyColor.red);
				break;
		}
		
	}

	#endregion

	protected override void MainProjectileHitEffect(Projectile proj)
	{

	}
	
	protected override void MainProjectileActionWhenCollideWithEnemyShip(Collider2D col, Projectile projectile)
	{
		var enemy = col.GetComponent<Ships.Enemy>();
		// A color match by isEnemyColorsEqual, or a purple enemy, deals mainBonusDamage.
		if (ShipUtilities.isEnemyColorsEqual(enemy.shipColor, projectile.color) || enemy.shipColor == EnemyColor.purple)
		{
			Combat.Manager.enemyFormationView.TakeDamage(view.ship.gameObject, col.gameObject, GetDamage(view.settings.mainBonusDamage));
			Common.manager.SFXManager.PlaySound(view.mainMatchHit);
		}
		else if (enemy.shipColor == projectile.color)
		{
			Combat.Manager.enemyFormationView.TakeDamage(view.ship.gameObject, col.gameObject, GetDamage(view.mainProjectile.baseDamage));
		}
		if (view.cloudInstance)
		{
			// Moves the hit enemy to a random point within ±cloudSize of the cloud's centre.
			var offsetX = Random.Range(-view.settings.cloudSize.x, view.settings.cloudSize.x);
			var offsetY = Random.Range(-view.settings.cloudSize.y, view.settings.cloudSize.y);
			col.transform.position = view.cloudInstance.transform.position + new Vector3(offsetX, offsetY);
		}
		projectile.Destroy();
	}
	
	protected override void AlterProjectileActionWhenCollideWithEnemyShip(Collider2D col, Projectile projectile)
	{
		// An alternate projectile that hits an enemy becomes a cloud at that spot.
		InstantiateCloud(projectile);
	}

	protected override void AlterProjectileActionWhenCollideWithBorder(Collider2D col, Projectile projectile)
	{
		base.AlterProjectileActionWhenCollideWithBorder(col, projectile);
		Debug.Log("Border");
	}
}
