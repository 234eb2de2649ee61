/*
 * Drives a two-mode power for the player ship. The main shot launches a projectile upward that
 * detonates when its key is released or when it rises past the top of the screen; the explosion
 * damages enemies in a circle, with bonus damage for each color hit often enough. The alternate
 * shot is paid for with player health and casts an instant full-height beam above the ship. Each
 * beam hit lands after a delay, and a destruction during that hit deals extra damage to every
 * weakened enemy in the formation. The shared view fields damage and hittedEnemiesColor carry the
 * results between these methods, and the mainShoot and mainDeShot delegates allow only one main
 * projectile at a time.
 */
using System.Collections;
using static Combat;
using Ships;
using UnityEngine;
using EffectHolder = Ships.EffectManager.EffectHolder;
using Weapons;

public class BaseLonginusMediator : BasePowerMediator {
	protected Longinus view;

	protected virtual void RegisterPower()
	{
		RegisterPower (view);
	}

	protected override void GetAdditionalSettings (WeaponSetup  settings)
	{
		view.settings = settings.additionalWeaponSetup.longinus;
		view.enemyMask = LayerMask.GetMask ("Enemy");

		view._alterProjectileHitEffect = Manager._settings.effectManager.manager.GetEffectByName("LonginusAlterHit", EffectHolder.Player);
		view._alterAddtitionalDamageEffect = Manager._settings.effectManager.manager.GetEffectByName("LonginusAlterAdditionalDamage", EffectHolder.Player);
		view.explosionEffect = Manager._settings.effectManager.manager.GetEffectByName("LonginusMainExplosion", EffectHolder.Player);
		// The effect is scaled to half the radius on every axis; a radius of 4 gives a scale of 2.
		var t = view.settings.explosionRadius / 2;
		view.explosionEffect.transform.localScale = new Vector3 (t,t,t);

		// The beam box is 2000 units tall and is centred midway between the ship's y at setup and
		// the top of the screen.
		view.beamSize = new Vector2 (view.settings.beamWidth, 2000);
		view.beamBoxHeight = (GameManager.instance.topLeft.y + transform.position.y)/2;
		if (view.mainEXNew == null) {
			// This default applies only GetDamage, and only when nothing else has been subscribed.
			view.mainEXNew += (en, dam) => {
				Debug.Log ("Main ex action");
				return GetDamage(dam);
			};
		}
		view.offset = transform.parent.GetComponent<Collider2D>().bounds.extents.y;
		view.hud = GameObject.FindObjectOfType<HUDManager>().AddColorHUDComponent();
		Debug.Log ("Init longinus");
	}

	public override void MainShoot(ProjectileVO vo)
	{
		var color = view.getColor;
		// Removing itself blocks a second main projectile until mainDeShot restores it.
		// mainDeShot's last handler clears the delegate, so the handlers do not pile up across
		// shots.
		view.mainShoot -= view.MainShoot;

		PoolProjectileVo poolProj = new PoolProjectileVo (this.view.settings.mainProjectile, transform, 1);
		Combat.CreateProjectileSignal.Dispatch(poolProj);
		Projectile proj = poolProj.newProjectile;
		proj.SetProjectileUp (transform.position);
		proj.gameObject.GetComponent<Rigidbody2D> ().velocity = Vector3.up * view.mainProjectile.speed;
		proj.isRight = view.IsRight;
		proj.SetColor(color,true,255);
		proj.SetColorHSV (color, proj.transform.GetChild (0));
		proj.SetColorHSV (color, proj.transform.GetChild (0).GetChild (0));

		Coroutine buttonRoutine = StartCoroutine(CheckForButton(proj));
		view.mainDeShot += () => StopCoroutine(buttonRoutine);
		view.mainDeShot += () => view.mainShoot += view.MainShoot;
		view.mainDeShot += () => view.mainDeShot = null;
		vo.projectile = proj;
	}


	protected override void SecShoot()
	{
		TakeDamageVO damageVO = new TakeDamageVO (null,null, view.alterProjectile.shotCost, Ships.EffectManager.EffectHolder.Player);
		// The short-circuit means health is taken only when equipment is unblocked and alterShoot
		// is set.
		if (!view.ship.blockEquipment[view.GetType ()+"Alter"] && view.alterShoot != null && Manager.damageManager.TakeDamageByPowers (damageVO)) {
			if (view.playerSFX != null) 
			{
				Common.manager.SFXManager.PlaySound (view.playerSFX.alterMode.GetMissleSound());
			}
			view.alterShoot().isRight = view.IsRight;
			FireAnim ();
		}
	}

	public override void AlterShoot(ProjectileVO vo)
	{
		EnemyColor color = EnemyColor.blue;
		// The five per-color hit counters are reset for each beam.
		view.hittedEnemiesColor = new int[5];

		PoolProjectileVo poolProj = new PoolProjectileVo (this.view.settings.alterProjectile, transform, 1);
		Combat.CreateProjectileSignal.Dispatch(poolProj);
		Projectile proj = poolProj.newProjectile;
		// The collider is off because the beam's damage comes only from the BoxCastAll below.
		proj.GetComponent<Collider2D> ().enabled = false;
		proj.gameObject.GetComponent<Rigidbody2D> ().velocity = Vector3.up * view.alterProjectile.speed;
		proj.SetProjectileUp (transform.position);
		proj.transform.parent = view.bulletsParent;
		proj.SetColor(color,true,255);
		NewSetColorCommand.SetColorHSV (color, proj.transform.GetChild(0), 1);
		NewSetColorCommand.SetColorHSV (color, proj.transform.GetChild(0).GetChild(0), 1);
		NewSetColorCommand.SetColorHSV (color, proj.transform.GetChild(0).GetChild(1), 1);

		var rays = Physics2D.BoxCastAll (new Vector2(view.transform.position.x, view.beamBoxHeight), view.beamSize, 0, Vector2.up,0,view.enemyMask);
		foreach (var ray in rays) {
			AlterProjectileActionWhenCollideWithEnemyShip (ray.collider, null);
		}
		// This works even though it is assigned after the cast, because SetDamage reads
		// view.damage only after its wait.
		view.damage = view.alterProjectile.baseDamage;
		// The projectile is only visual and is removed after three seconds.
		proj.Destroy(proj.gameObject, 3);
		vo.projectile = proj;
	}

	/// <summary>
	/// In switch-power mode the main key on the same side is used, otherwise the opposite side; if
	/// that key is not held, leftPower is used instead. Detonation comes when the key is released
	/// or the projectile's screen y passes 110% of the screen height, for example 1188 pixels on a
	/// 1080-pixel screen.
	/// </summary>
	IEnumerator CheckForButton(Projectile proj)
	{
		var actions = Controls.Instance.controlActions;
		InControl.PlayerAction tryKey;
		if (CombatPlayerHotKeyView.IsSwitchPower)
		{
			tryKey = view.IsRight ? actions.rightMainPower : actions.leftMainPower;
		} else {
			tryKey = view.IsRight ? actions.leftMainPower : actions.rightMainPower;
		}
		if( !tryKey.IsPressed)
		{
			tryKey = actions.leftPower;
		}

		yield return new WaitUntil(() => (Camera.main.WorldToScreenPoint(proj.transform.position).y > Screen.height*1.1f) || tryKey.WasReleased);
		if (!proj) {
			view.mainDeShot ();
			yield break;
		}
		var enemyColliders = Physics2D.CircleCastAll (proj.transform.position, view.settings.explosionRadius, Vector2.zero, 0,view.enemyMask);
		var effect = new Ships.Effect (view.explosionEffect).StartEffect (proj.transform.position, 0, null);
		foreach (var child in effect.GetComponentsInChildren<Transform>()) {
			NewSetColorCommand.SetColorHSV (proj.color, child, 1);
			NewSetColorCommand.SetColor (proj.color, child, true, 255);
		}

		Common.manager.SFXManager.PlaySound(Common.manager.SFXManager.playerSpecial.powerSFX.longinusAlterExplosion);

		view.damage = view.mainProjectile.baseDamage;
		view.hittedEnemiesColor = new int[5];
		foreach (var col in enemyColliders) {
			var enemy = col.collider.gameObject.GetComponent<Ships.Enemy> ();
			// A purple enemy counts toward every color, and hoar is stored one index down. Three
			// purple enemies alone push all five counters to 3, which gives five bonuses.
			if (enemy.shipColor == EnemyColor.purple)
			{
				
				for (int n = 0; n < 5; n++)
				{
					view.hittedEnemiesColor[n]++;
				}
			}
			else if (enemy.shipColor == EnemyColor.hoar)
			{
				view.hittedEnemiesColor[(int)enemy.shipColor-1] ++;
			}
			else 
			{
				view.hittedEnemiesColor[(int)enemy.shipColor]++;
			}
			// TakeDamage waits until the end of the frame, so the bonuses added below are already
			// in view.damage when it applies them.
			StartCoroutine (TakeDamage (enemy, proj));
		}
		// Each color with at least three hits adds one mainBonusDamage; for example, 3 red and 4
		// blue hits add two bonuses.
		foreach (int count in view.hittedEnemiesColor) {
			if (count >= 3) 
			{
				view.damage += view.settings.mainBonusDamage;
			}
		}
		proj.Destroy ();
		view.mainDeShot ();
	}

	/// <summary>
	/// Calls mainDeShot once the projectile no longer exists.
	/// </summary>
	IEnumerator CheckForProjectile(Projectile proj)
	{
		yield return new WaitWhile (() => proj);
		view.mainDeShot ();
	}

	IEnumerator TakeDamage(Ships.Enemy enemy, Projectile projectile)
	{
		yield return new WaitForEndOfFrame ();
		if (enemy.shipColor == projectile.color ||enemy.shipColor == EnemyColor.purple) {
			Manager.enemyFormationView.TakeDamage (view.ship.gameObject, enemy.gameObject, GetDamage(view.damage));
		}
	}

	protected override void MainEX ()
	{ }

	protected override void AlternativeEX ()
	{
		// When the enemy's color matches alterActiveColor, the bonus scales with the stat; for
		// example, a bonus of 5 and a stat of 3 add 15 damage.
		view.alterEXNew = (en, dam) => 
		{
			AddBeamHitEffect (en);
			if (ShipUtilities.isEnemyColorsEqual(en.shipColor, view.settings.alterActiveColor))
			{ 
				return dam + view.settings.alterBonusDamage * view.roleSystem.GetStat(view.settings.alterStat);
			}
			return dam;
		};
	}

	protected override void MainProjectileActionWhenCollideWithEnemyShip(Collider2D col, Projectile projectile)
	{ }



	/// <summary>
	/// The hit effect shows at once and damage comes 0.2 seconds later. The destroy listener is
	/// attached just before the damage and removed a frame afterward, so DamageForDeath reacts only
	/// to a destruction inside that window.
	/// </summary>
	IEnumerator SetDamage(Ships.Enemy enemy)
	{
		AddBeamHitEffect (enemy);
		yield return new WaitForSeconds (0.2f);
		enemy.DestroySignal.AddListener (DamageForDeath);
		yield return new WaitForEndOfFrame();
		Manager.enemyFormationView.TakeDamage (view.ship.gameObject, enemy.gameObject, view.alterEXNew(enemy, GetDamage(view.damage)));
		yield return new WaitForEndOfFrame();
		enemy.DestroySignal.RemoveListener (DamageForDeath);
	}

	/// <summary>
	/// The health threshold is maxHeathPoints × (standard + additional × stat). For example, with
	/// 100 max HP, 0.2 standard, 0.05 additional and a stat of 2, every enemy below 30 HP takes
	/// view.damage.
	/// </summary>
	void DamageForDeath()
	{
		int killedNumber = 0;
		for (int n = 0; n < Manager.enemyFormationView.enemies.Count; n++)
		{
			var enemy = Manager.enemyFormationView.enemies[n];
			var hp = enemy.GetComponent<HealthPoint>();
			if (hp._healthPoints < hp.maxHeathPoints * (view.settings.alterHealthPercentStandart + view.settings.alterHealthPercentAdditional *  view.roleSystem.GetStat(view.settings.alterStat)))
			{
				if (Manager.enemyFormationView.TakeDamage (view.ship.gameObject, enemy.gameObject, GetDamage(view.damage)))
				{
					killedNumber++;
				}
				Effect effect = new Effect (view._alterAddtitionalDamageEffect); 
				effect.StartEffect (enemy.transform.position, 0, null);
			}
		}
		if (killedNumber >= 10)
		{
			Achievements.AchievementManager.Instance.AddStacksToAchievement ("SPEAR_OF_DESTINY_ACH",1);
		}
	}

	void AddBeamHitEffect(Ships.Enemy en)
	{
		// The effect is placed at the ship's x and the enemy's y, so it appears on the beam's
		// line.
		var position = new Vector3 (transform.position.x, en.transform.position.y, 0);
		var effect = new Effect (view._alterProjectileHitEffect).StartEffect (position, 0, null);
		foreach (var child in effect.GetComponentsInChildren<Transform>()) {
			NewSetColorCommand.SetColorHSV (EnemyColor.blue, child, 1);
		}
	}

	protected override void MainProjectileHitEffect (Projectile proj)
	{ }

	protected override void AlterProjectileHitEffect (Projectile proj)
	{ }

	protected override void AlterProjectileActionWhenCollideWithEnemyShip(Collider2D col, Projectile projectile)
	{
		var enemy = col.GetComponent<Ships.Enemy> ();
		var color = enemy.shipColor;
		if (color == EnemyColor.purple)
		{ 
			// Purple counts toward the first four colors here; hoar is again stored one index
			// down.
			for (int n = 0; n < 4; n++)
			{
				view.hittedEnemiesColor[n]++;
			}
		}
		else if (color == EnemyColor.hoar)
		{
			view.hittedEnemiesColor[(int)color-1] ++;
		}
		else 
		{
			view.hittedEnemiesColor[(int)color]++;
		}
		StartCoroutine (SetDamage (enemy));
	}
}
