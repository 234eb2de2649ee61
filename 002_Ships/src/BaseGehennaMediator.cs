/*
 * Drives a two-mode power for the player ship. The main shot charges an area effect for chargeTime
 * and then damages every enemy in the formation at staggered moments; player damage, or moving the
 * ship too far sideways during the charge, cancels it through BreakArmageddon. The alternate shot
 * spawns a flamethrower projectile that follows the ship, box-casts upward every frame, drains
 * energy each second, and ends when its key is released or energy runs out. GetAdditionalSettings
 * has to run before either shot, since it fills the view's settings, effects, sound sources and
 * alterShoot delegate. The view's breakArmageddon and alterShoot delegates also act as flags:
 * non-null breakArmageddon means a charge is running, and null alterShoot means a flamethrower is
 * live.
 */
using System;
using System.Collections;
using static Combat;
using EffectHolder = Ships.EffectManager.EffectHolder;
using UnityEngine;
using Weapons;

public class BaseGehennaMediator : BasePowerMediator {
	protected Gehenna view;

	/// <summary>
	/// Keeps BreakArmageddon from acting twice in one frame; Crutch clears it on the next frame.
	/// </summary>
	bool isAlreadyBreak;

	protected virtual void RegisterPower()
	{
		RegisterPower (view);
	}

	protected override void GetAdditionalSettings (WeaponSetup  settings)
	{
		view.settings = settings.additionalWeaponSetup.gehenna;
		view._armageddonEffect = Manager._settings.effectManager.manager.GetEffectByName("GehennaMain", EffectHolder.Player);
		view._littleArmageddonEffect = Manager._settings.effectManager.manager.GetEffectByName("GehennaMainLittle", EffectHolder.Enemy);

		// A throwaway alternate projectile is created only to read its name into
		// view.projectileName, then destroyed.
		PoolProjectileVo poolProj = new PoolProjectileVo (this.view.settings.alterProjectile, transform, 1);
		Combat.CreateProjectileSignal.Dispatch(poolProj);
		Projectile tempProjectile = poolProj.newProjectile;
		view.projectileName = tempProjectile.name;
		view.Destroy(tempProjectile.gameObject);

		// Rewrites the prefab's particle timing so the charge visuals last exactly chargeTime.
		SetDuration(view._armageddonEffect);
		// Plain assignment leaves AlternativeShoot as the only handler, so removing it later makes
		// alterShoot null, which SecShoot treats as busy.
		view.alterShoot = view.AlternativeShoot;
		view.layerMask = LayerMask.GetMask ("Enemy");
		view.flamethrowerSFX = Ships.ShipConstructor.CreateLoopSource (gameObject, Common.manager.SFXManager.source, view.playerSFX.alterMode.GetMissleSound());
		view.chargeSFX = Ships.ShipConstructor.CreateLoopSource (gameObject, Common.manager.SFXManager.source, Common.manager.SFXManager.playerSpecial.powerSFX.gehennaCharge);
		view.hud = UnityEngine.Object.FindObjectOfType<Ships.HUDManager>().AddColorHUDComponent();
	}

	protected override void AlterProjectileHitEffect (Projectile proj)
	{ }

	protected override void FirstShoot ()
	{
		// Because && short-circuits, energy is spent only when equipment is unblocked and no
		// charge is already running.
		if( !view.ship.blockEquipment[view.GetType () + "Main"] && view.breakArmageddon == null && view.energy.SpendEnergy(view.mainProjectile.shotCost)) {
			view.mainShoot();
			if (view.playerSFX != null) 
			{
				Common.manager.SFXManager.PlaySound (view.playerSFX.mainMode.GetMissleSound());
			}
		}
	}

	public override void MainShoot(ProjectileVO vo)
	{
		// Each shot gets a fresh PermanentEffect; its LazyLoad children are delayed by chargeTime
		// so they appear when the charge completes.
		view.armageddonEffect = new Ships.PermanentEffect (view._armageddonEffect);
		foreach(var n in view.armageddonEffect.effect.GetComponentsInChildren<LazyLoad>()) {
			n.TimeDelay = view.settings.chargeTime;
		} 
		view.armageddonEffect.StartEffect (Vector3.zero, transform);
		StartCoroutine(Armageddon ());
		// Both the charge-breaking delegate and the damage-signal listener are set here, so any
		// player damage during the charge calls BreakArmageddon.
		view.breakArmageddon += BreakArmageddon;
		Manager.damageManager.playerTakenDamageSignal.AddListener (view.breakArmageddon);
	}

	public override void AlterShoot(ProjectileVO vo)
	{
		// Only the first tick is paid here; FlamethrowerTime charges shotCost again every further
		// second.
		if (view.energy.SpendEnergy (view.alterProjectile.shotCost)) 
		{
			var c = view.getColor;
			PoolProjectileVo poolProj = new PoolProjectileVo (this.view.settings.alterProjectile, transform, 1);
			Combat.CreateProjectileSignal.Dispatch(poolProj);
			Projectile flamethrowerBullet = poolProj.newProjectile;
			flamethrowerBullet.SetProjectileUp (transform.position);
			flamethrowerBullet.transform.SetParent (view.bulletsParent);
			flamethrowerBullet.isRight = view.IsRight;
			flamethrowerBullet.SetColor(c, true, 255f);

			// Assumes the prefab has a first child with at least two children of its own, or
			// GetChild throws.
			flamethrowerBullet.SetColorHSV(c, flamethrowerBullet.transform.GetChild(0).GetChild(0));
			flamethrowerBullet.SetColorHSV(c, flamethrowerBullet.transform.GetChild(0).GetChild(1));

			// These coroutines are hosted on the bullet, not on this mediator, so
			// StopAllCoroutines in BreakArmageddon does not end them.
			flamethrowerBullet.StartCoroutine(FlamethrowerTime(flamethrowerBullet));
			flamethrowerBullet.StartCoroutine(FlamethrowerAttack(flamethrowerBullet));
			flamethrowerBullet.StartCoroutine(CheckForFlamethrower(flamethrowerBullet));
			flamethrowerBullet.StartCoroutine(DamageByFlameshrower(flamethrowerBullet));
			view.flamethrowerSFX.Play();
			view.projectile = flamethrowerBullet;
			vo.projectile = flamethrowerBullet;
		}
	}

	/// <summary>
	/// A particle system with a positive constant start delay now starts when the charge ends; any
	/// other system has its lifetime stretched to cover the whole charge.
	/// </summary>
	void SetDuration(GameObject effect)
	{
		foreach (var particle in effect.GetComponentsInChildren<ParticleSystem>())
		{
			var main = particle.main;
			if (main.startDelay.constant > 0)
			{
				main.startDelay = this.view.settings.chargeTime;
			}
			else
			{
				main.startLifetime = this.view.settings.chargeTime ;
			}
		}
	}

	/// <summary>
	/// Each frame the ship's x is compared with its x at the start of the charge. For example, with
	/// a radius of 2 and a start at x=0, reaching x=2.5 breaks the charge; otherwise the charge
	/// visual follows the ship. When the charge completes, it unsubscribes, stops the particles,
	/// resets the kill counter, and starts ApplyDamage on every enemy. It then clears
	/// breakArmageddon so FirstShoot can fire again.
	/// </summary>
	IEnumerator Armageddon()
	{
		view.ship.animFighter.SetBool("FireLoop",true);

		var chargePos = view.armageddonEffect.effect.transform.GetChild(0);
		view.chargeSFX.Play();
		var lastPos = transform.position;
		for (float time = 0; time < view.settings.chargeTime; time += Time.deltaTime)
		{
			yield return null;
			if (Mathf.Abs ((lastPos - this.transform.position).x) >  view.settings.arageddonUndreakableRadius) {
				// The value 100 only has to be above zero to pass BreakArmageddon's check.
				var tempDamage = new TakeDamageVO (null, null, 100, Ships.EffectManager.EffectHolder.Player);
				view.breakArmageddon (tempDamage);
			} else {
				chargePos.position = transform.position;
			}
		}
		view.ship.animFighter.SetBool("FireLoop",false);
		Manager.damageManager.playerTakenDamageSignal.RemoveListener (view.breakArmageddon);
		foreach (var particle in chargePos.GetComponentsInChildren<ParticleSystem>())
		{
			particle.Stop();
		}
		view.armageddonKilled = 0;
		Manager.enemyFormationView.ApplyToAll (0, (Ships.Enemy en) => {
			// Hosting the coroutine on each enemy keeps it running independently of this
			// mediator's coroutines.
			en.StartCoroutine (ApplyDamage (en));
		});
		view.breakArmageddon = null;
		view.armageddonEffect.StopEffect ();
		view.chargeSFX.Stop ();
	}

	/// <summary>
	/// A random 0–1 second delay staggers the hits. armageddonKilled is shared by every ApplyDamage
	/// coroutine of one charge, and once it reaches 10, each later coroutine adds another
	/// achievement stack, not just the one that made the tenth kill.
	/// </summary>
	IEnumerator ApplyDamage(Ships.Enemy enemy)
	{
		yield return new WaitForSeconds (UnityEngine.Random.Range(0,1f));
		Common.manager.SFXManager.PlaySound(view.playerSFX.mainMode.GetHitSound());
		Ships.Effect effect = new Ships.Effect (view._littleArmageddonEffect); 
		effect.StartEffect (enemy.transform.position, 0, null);
		if (Manager.enemyFormationView.TakeDamage (view.ship.gameObject, enemy.gameObject, GetDamage (view.mainProjectile.baseDamage))) {
			view.armageddonKilled++;
		}
		if (view.armageddonKilled >= 10)
		{
			Achievements.AchievementManager.Instance.AddStacksToAchievement ("GOTTA_LIGHT_ACH",1);
		}
		// mainEX stays null until MainEX assigns ChangeColor.
		if (view.mainEX != null) {
			view.mainEX (enemy);
		}
	}

	/// <summary>
	/// Zero-damage hits are ignored. Coroutines are stopped before Crutch is started; in the other
	/// order, Crutch would be stopped too and the guard would never clear. Nulling breakArmageddon
	/// lets FirstShoot fire again.
	/// </summary>
	void BreakArmageddon(TakeDamageVO takeDamageVO)
	{
		if( !isAlreadyBreak && takeDamageVO.damage > 0 ) {
			view.ship.animFighter.SetBool("FireLoop",false);
			view.chargeSFX.Stop ();
			view.armageddonEffect.StopEffect ();
			view.Destroy(view.armageddonEffect.effect);
			Manager.damageManager.playerTakenDamageSignal.RemoveListener (view.breakArmageddon);
			StopAllCoroutines();
			isAlreadyBreak = true;
			view.breakArmageddon = null;
			StartCoroutine (Crutch ());
		}
	}

	IEnumerator Crutch()
	{
		yield return null;
		isAlreadyBreak = false;
	}

	protected override void SecShoot()
	{
		// alterShoot is null while a flamethrower is live, so a second one cannot overlap it.
		if (!view.ship.blockEquipment[view.GetType ()+"Alter"] && view.alterShoot != null)
		{
			if (view.playerSFX != null) {
				Common.manager.SFXManager.PlaySound (view.playerSFX.alterMode.GetMissleSound());
			}
			view.alterShoot();
		}
	}

	/// <summary>
	/// Pins the bullet to the ship every frame for as long as the coroutine lives.
	/// </summary>
	IEnumerator FlamethrowerAttack(Projectile bullet)
	{
		while (true) {
			bullet.transform.position = transform.position;
			yield return null;
		}
	}

	/// <summary>
	/// With 25 energy and a cost of 10, AlterShoot leaves 15, the first second leaves 5, and the
	/// second second fails, so the flamethrower lasts about two seconds.
	/// </summary>
	IEnumerator FlamethrowerTime(Projectile bullet)
	{
		view.alterShoot -= view.AlternativeShoot;
		do {
			yield return new WaitForSeconds (1);
		} while(view.energy.SpendEnergy(view.alterProjectile.shotCost));
		DestroyFlamethrower (bullet);
	}

	/// <summary>
	/// Finds which held key started the flamethrower so that releasing it ends the flame.
	/// rightPower is checked first. In switch-power mode the alternate key on the same side is
	/// used; otherwise it is the opposite side. If no candidate key is held, the flamethrower is
	/// removed at once.
	/// </summary>
	IEnumerator CheckForFlamethrower(Projectile bullet)
	{
		InControl.PlayerAction tryKey = null;
		if (Common.manager.controls.controlActions.rightPower.IsPressed) {
			tryKey = Common.manager.controls.controlActions.rightPower;
		} else if (CombatPlayerHotKeyView.IsSwitchPower) {
			if (view.IsRight && Common.manager.controls.controlActions.rightAlterPower.IsPressed) {
				tryKey = Common.manager.controls.controlActions.rightAlterPower;
			} else if (!view.IsRight && Common.manager.controls.controlActions.leftAlterPower.IsPressed) {
				tryKey = Common.manager.controls.controlActions.leftAlterPower;
			}

		} else if (!view.IsRight && Common.manager.controls.controlActions.rightAlterPower.IsPressed) {
			tryKey = Common.manager.controls.controlActions.rightAlterPower;
		} else if (view.IsRight && Common.manager.controls.controlActions.leftAlterPower.IsPressed) {
			tryKey = Common.manager.controls.controlActions.leftAlterPower;
		}
	
		if (tryKey == null) 
		{
			DestroyFlamethrower(bullet);
			yield break;
		}

		view.ship.animFighter.SetBool("FireLoop",true);
		yield return new WaitWhile(() => tryKey.IsPressed);
		DestroyFlamethrower (bullet);
		view.ship.animFighter.SetBool("FireLoop",false);
	}

	IEnumerator DamageByFlameshrower(Projectile bullet)
	{
		// The box is width by heigth, centred heigth/2 above the ship so its bottom edge sits at
		// the ship. Its y is fixed on the first frame, while x follows the ship. A zero-distance
		// BoxCastAll works as an overlap test.
		yield return new WaitForEndOfFrame();
		Vector2 originPoint = new Vector2 (transform.position.x, view.settings.heigth/2 + transform.position.y);
		Vector2 size = new Vector2 (view.settings.width, view.settings.heigth);
		while (true) {
			originPoint.x = transform.position.x;
			var rays = Physics2D.BoxCastAll (originPoint, size, 0, Vector2.up,0,view.layerMask);
			foreach (var ray in rays) {
				AlterProjectileActionWhenCollideWithEnemyShip (ray.collider, bullet);
			}
			yield return null;
		}
	}

	void DestroyFlamethrower (Projectile bullet)
	{
		bullet.Destroy ();
		// Restores AlternativeShoot so SecShoot accepts a new flamethrower.
		view.alterShoot += view.AlternativeShoot;
		view.flamethrowerSFX.Stop ();
		view.ship.animFighter.SetBool("FireLoop",false);
	}

	protected override void MainEX ()
	{
		view.mainEX = ChangeColor;
	}

	/// <summary>
	/// The chance compounds once per stat point. For example, a base of 0.1, a factor of 0.5 and a
	/// stat of 2 give 0.1, then 0.15, then 0.225.
	/// </summary>
	void ChangeColor(Ships.Enemy enemy)
	{
		var purpleChance = view.settings.purpleColorChance;
		for (int n = 0; n < view.roleSystem.GetStat(view.settings.mainStat); n++)
		{
			purpleChance += (purpleChance*view.settings.purpleColorChanceForMainStat);
		}
		if (UnityEngine.Random.value < purpleChance)
		{
			enemy.setNewCrystal(EnemyColor.purple);
		}
	}

	protected override void AlternativeEX ()
	{ }

	protected override  void MainProjectileActionWhenCollideWithEnemyShip(Collider2D col, Projectile projectile)
	{ }

	protected override void AlterProjectileActionWhenCollideWithEnemyShip(Collider2D col, Projectile projectile)
	{
		var enemy = col.GetComponent<Ships.Enemy> ();
		// Only enemies of the projectile's color, or purple ones, take damage. Scaling by
		// deltaTime makes baseDamage a per-second rate.
		if (enemy.shipColor == projectile.color || enemy.shipColor == EnemyColor.purple) {
			Manager.enemyFormationView.TakeDamage (view.ship.gameObject, col.gameObject, 
				GetDamage(view.alterProjectile.baseDamage * Time.deltaTime));
			Manager.enemyFormationView.ApplyAction(col.gameObject, AddFiringEffect);
		}
	}

	void AddFiringEffect(Ships.Enemy enemy)
	{
		// The name check stops the burning effect from stacking on the same enemy.
		if (!enemy.IsEffectOnList ("FiringEffect")) {
			enemy.AddEffectToShip (new Ships.Effect(view._alterProjectileHitEffect) ,null);
		}
	}
}
