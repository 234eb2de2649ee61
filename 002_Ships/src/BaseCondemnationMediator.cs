/*
 * Fires the Condemnation weapon. Main projectiles are tinted with the view's current main colour
 * and deal bonus damage to enemies of that colour or to purple enemies. Alter projectiles deal
 * bonus damage and freeze the enemy for the alter debuff time. GetAdditionalSettings and
 * StartRegister prepare the settings, the sounds, the debuff effect and the shared speed modifier
 * that the collision and freeze methods use. A freeze applies FreezeShip through the enemy
 * formation, waits out a fixed-step countdown, then applies UnfreezeShip.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using Ships;
using Weapons;

public class BaseCondemnationMediator:BasePowerMediator {
	protected Condemnation view;
	protected virtual void RegisterPower() {

		base.RegisterPower(view);
	}
	protected override void GetAdditionalSettings(WeaponSetup settings)
	{
		view.settings = settings.additionalWeaponSetup.condemnation;
		view.colorHUD = Combat.Manager._settings.hudManager.AddColorHUDComponent ();
		view.mainMatchHit = Common.manager.SFXManager.playerSpecial.powerSFX.rosaryMainMatchHit;
		view.alterMatchHit = Common.manager.SFXManager.playerSpecial.powerSFX.rosaryAlterMatchHit;
	}
	protected override void StartRegister ()
	{
		base.StartRegister ();
		view.alterDebuffEffect = Combat.Manager._settings.effectManager.manager.GetEffectByName("AndTheyShallBow_Debuff",EffectManager.EffectHolder.Enemy);
		// One modifier with factor 0 is shared by every frozen enemy. UnfreezeShip removes this
		// same instance.
		view.changer = new EnemyMovement.MultiplySpeedModifier (0, this.gameObject);
	}

	protected override void FirstShoot()
	{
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
		projectile.needSetColor = true;
		projectile.SetProjectileUp(transform.position);
		projectile.transform.parent = view.bulletsParent;
		projectile.GetComponent<Rigidbody2D>().velocity = Vector3.up*view.mainProjectile.speed;

		var color = view.getMainColor;
		projectile.SetColor (color);
		// GetComponentsInChildren includes the projectile's own transform, so the root and every
		// child get the HSV tint.
		foreach (var i in projectile.GetComponentsInChildren<Transform>())
		{
			NewSetColorCommand.SetColorHSV (color, i, 0.2f);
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

	protected override void SecShoot()
	{
		// The alter cost is sent as damage from the weapon view's object to itself. The shot fires
		// only if TakeDamageByPowers accepts it, and the block check comes first, so a blocked
		// weapon pays nothing.
		TakeDamageVO vo = new TakeDamageVO(view.gameObject, view.gameObject, view.alterProjectile.shotCost,EffectManager.EffectHolder.Player,false,"");

		if (!view.ship.blockEquipment[view.GetType() + "Alter"] && Combat.Manager.damageManager.TakeDamageByPowers(vo)) {
			if (view.playerSFX != null) {
				Common.manager.SFXManager.PlaySound (view.playerSFX.alterMode.GetMissleSound ());
			}
			view.alterShoot().isRight = view.IsRight;
			FireAnim();
		}
	}

	protected override void MainEX()
	{

	}

	protected override void AlternativeEX()
	{
		// Same linear scaling as the debuff timer: alterDebuffTime 3, additional 0.5 and stat 2
		// give 3 + 3*0.5*2 = 6 seconds.
		view.alterDebuffTime = view.settings.alterDebuffTime + view.settings.alterDebuffTime * view.settings.alterAdditionalDebuffTime*view.roleSystem.GetStat(view.settings.alterStat);
	}

	/// <summary>
	/// The empty override keeps the base main-hit behaviour from running for this weapon.
	/// </summary>
	protected override void MainProjectileHitEffect (Projectile proj)
	{
	}

	protected override void MainProjectileActionWhenCollideWithEnemyShip(Collider2D col, Projectile projectile)
	{
		// Bonus damage applies when the enemy matches the projectile's colour or is purple. The
		// match sound plays in both cases.
		if(col.GetComponent<Enemy> ().shipColor == projectile.color || col.GetComponent<Enemy> ().shipColor == EnemyColor.purple) {
			Combat.Manager.enemyFormationView.TakeDamage (view.gameObject, col.gameObject, GetDamage(view.settings.mainBonusDamage));
		} else {
			Combat.Manager.enemyFormationView.TakeDamage (view.gameObject, col.gameObject, GetDamage(view.mainProjectile.baseDamage));
		}
		Common.manager.SFXManager.PlaySound (view.mainMatchHit);
		projectile.Destroy ();
	}

	protected override void AlterProjectileActionWhenCollideWithEnemyShip(Collider2D col, Projectile projectile)
	{
		Combat.Manager.enemyFormationView.TakeDamage (view.gameObject, col.gameObject, GetDamage(view.settings.alterBonusDamage));
		// The freeze starts only if the enemy is still active after the damage. It runs on the
		// enemy, so it stops with the enemy, while its countdown is started on this mediator.
		if(col.gameObject.activeSelf) {
			col.GetComponent<Enemy> ().StartCoroutine (Freeze (col.gameObject));
		}
		projectile.Destroy ();
	}

	private IEnumerator Freeze (GameObject enemy)
	{
		var formation = GameObject.FindObjectOfType<EnemyFormationView> ();
		formation.ApplyAction (enemy,FreezeShip);
		// alterDebuffTime is read once here, so a later AlternativeEX does not lengthen a freeze
		// already running.
		yield return StartCoroutine (CountDown (view.alterDebuffTime));
		formation.ApplyAction(enemy,UnfreezeShip);
	}

	private IEnumerator CountDown (float duration)
	{
		while (duration > 0) {
			yield return new WaitForFixedUpdate ();
			// Counts down in physics steps: 1 second at a fixedDeltaTime of 0.02 takes 50 steps.
			duration -= Time.fixedDeltaTime;;
		}
	}

	private void FreezeShip(Enemy enemy)
	{
		enemy.AddFireModifier (view);
		enemy.GetComponent<EnemyMovement> ().AddSpeedModifier (view.changer);
		// A child already named like the debuff effect's clone is destroyed before the new effect
		// is added, so repeated freezes do not stack it.
		var debuff = enemy.transform.Find ("AndTheyShallBow_Debuff(Clone)");
		if(debuff) {
			Object.Destroy (debuff.gameObject);
		}
		var effect = new Effect (view.alterDebuffEffect);
		enemy.AddEffectToShip (effect, view.alterDebuffTime);
	}

	private void UnfreezeShip (Enemy enemy)
	{
		enemy.RemoveFireModifier (view);
		enemy.GetComponent<EnemyMovement> ().RemoveSpeedModifier (view.changer);
	}
}
