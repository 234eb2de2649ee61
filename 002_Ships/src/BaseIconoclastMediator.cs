/*
 * Runs the Iconoclast soul. Setup shortens its countdown and adds extra Structure to the ship.
 * Each cast fires a pooled projectile straight up. When the projectile collides, only a boss takes
 * damage, raised by a stat-scaled bonus. Every collision shows the hit effect and destroys the
 * projectile.
 */
using RoleSystem;
using Ships;
using Souls;
using UnityEngine;

public class BaseIconoclastMediator : BaseSoulMediator
{
	protected Iconoclast view;

	protected override float baseSoulDamage => view.settings.baseDamage;

	protected virtual void RegisterSoul()
	{
		RegisterSoul(view);
	}

	protected override void AdditionalSettings(SoulsSettings settings)
	{
		view.settings = settings.iconoclast;

		view.countdownTime.AddChanger(new StatChanger(view.settings.decreaseCountdown, false));
		view.hitEffect = Combat.Manager._settings.effectManager.manager.GetEffectByName("IconoclastHit", EffectManager.EffectHolder.Player);
		view.roleSystem.ShipStats[RoleSystemInstance.CalculatedStats.Structure.ToString()].AddChangerOnTop(new StatChanger(view.settings.additionalStructure, false));
	}

	protected override void Fire()
	{
		var projectile = new PoolProjectileVo(view.settings.projectile, transform, 1);
		Combat.CreateProjectileSignal.Dispatch(projectile);
		SpellProjectile spellProjectile = projectile.newProjectile.GetComponent<SpellProjectile>();
		spellProjectile.SetProjectileUp(transform.position);
		spellProjectile.GetComponent<Rigidbody2D>().velocity = Vector3.up * view.settings.speed;
		// Each projectile gets its own listener, so DamageEnemy receives that projectile as proj.
		spellProjectile.collisionEnterSignal.AddListener(DamageEnemy);
	}

	protected virtual void DamageEnemy(Collider2D col, SpellProjectile proj)
	{
		if (col.GetComponent<BossView>())
		{
			// The bonus is base × additionalDamagePercent × stat; for example, 100 × 0.2 × 1.5 =
			// 30, so 130 goes into GetDamage.
			float damage = baseSoulDamage * view.settings.additionalDamagePercent * view.roleSystem.GetStat(view.settings.additionalDamageStat);
			TakeDamageVO takeDamageVO = new TakeDamageVO(view.ship.gameObject, col.gameObject, GetDamage(baseSoulDamage + damage), false, nameof(Iconoclast));
			view.enemyFormation.TakeDamage(takeDamageVO);
		}
		new Ships.Effect(view.hitEffect).StartEffect(proj.transform.position, 0, null);
		proj.Destroy();
	}

	protected override void SoulFire()
	{
		if(!view.ship.blockEquipment[view.GetType().ToString()]
			&& Combat.Manager.damageManager.TakeDamageBySpirit(view.settings.cost, view.isSpellUseStructure, view.spellMultyCount))
			base.SoulFire();
	}
}
