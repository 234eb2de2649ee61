/*
 * Runs the Maranatha soul, which deals no damage. Each cast gives the ship timed immunity, shown
 * by an ImmuneEffect child object. Setup builds that child once, with one particle copy for each
 * sprite renderer of the fighter so the particles follow its shapes, and keeps it hidden until the
 * immunity uses it.
 */
using Ships;
using Souls;
using UnityEngine;

public class BaseMaranathaMediator : BaseSoulMediator
{
	protected Maranatha view;

	protected override float baseSoulDamage => 0f;

	protected virtual void RegisterSoul()
	{
		RegisterSoul(view);
	}

	protected override void AdditionalSettings(SoulsSettings settings)
	{
		view.settings = settings.maranatha;
		view.ship = GetComponent<Ship>();

		if (view.ImmuneEffect == null)
		{
			// A child already named ImmuneEffect is reused rather than built a second time.
			if(view.transform.Find("ImmuneEffect") == null)
			{
				view.ImmuneEffect = new GameObject("ImmuneEffect");
				view.ImmuneEffect.transform.SetParent(view.transform);
				view.buffEffect = Combat.Manager._settings.effectManager.manager.GetEffectByName("ImmuneEffectSR", EffectManager.EffectHolder.Player);

				var spriteRenderers = view.ship.fighter.GetComponentsInChildren<SpriteRenderer>();

				foreach(var spriteRenderer in spriteRenderers)
				{
					var  buffForShape = GameObject.Instantiate(view.buffEffect, view.ImmuneEffect.transform).GetComponent<ParticleSystem>().shape;
					// Only copies whose shape module is enabled are bound to a sprite renderer;
					// the others keep the prefab's shape.
					if (buffForShape.enabled)
					{
						buffForShape.spriteRenderer = spriteRenderer;
					}
				}

				view.ImmuneEffect.SetActive(false);
			}
			else
			{
				view.ImmuneEffect = view.transform.Find("ImmuneEffect").gameObject;
			}
		}   
	}

	protected override void Fire()
	{
		// The time is read back from the signal after dispatch and the stat bonus is added; for
		// example, 5 + 5 × 0.1 × 2 gives 6 seconds.
		AddBuffVO signal = new AddBuffVO(view.settings.buffTime);
		view.ship.AddBuffTimeSignal.Dispatch(signal);
		float additional = signal.time + view.settings.buffTime * view.settings.additionalTimePercent * view.roleSystem.GetStat(view.settings.additionalTimeStat);
		Combat.ImmuneDamageShipBuff.AddImmune(view.ship, view.ImmuneEffect, additional);
	}

	protected override void SoulFire()
	{
		if(!view.ship.blockEquipment[view.GetType().ToString()]
			&& Combat.Manager.damageManager.TakeDamageBySpirit(view.settings.cost, view.isSpellUseStructure, view.spellMultyCount))
			base.SoulFire();
	}
}
