/*
 * Alternates between marking and returning. The first fire stores the ship's position and shows a
 * marker effect; the next fire moves the ship back there, plays a teleport effect, clears the mark
 * and destroys the marker. Vector3.zero means no mark is stored, and every fire also advances the
 * colour HUD.
 */
using UnityEngine;
using Souls;
using Ships;

/// <summary>
/// 	Устанавливает/возвразает точку местоположения корабля(Время действия способности - 0)
/// </summary>
public class BaseDogmaMediator : BaseSoulMediator 
{
	protected Dogma dogma;

	protected void RegisterSoul()
    {
		base.RegisterSoul(dogma);
	}

    /// <summary>
    /// An auto-property with no setter, so its value stays 0 for this soul.
    /// </summary>
    protected override float baseSoulDamage { get; }

    protected override void AdditionalSettings(SoulsSettings settings)
    {
        dogma.settings = settings.dogma;
        dogma.lastPosition = Vector3.zero;
        dogma.colorHUD = Combat.Manager._settings.hudManager.AddColorHUDComponent();

        dogma.setPositionEffect = Combat.Manager._settings.effectManager.manager.GetEffectByName("DogmaSetPos", EffectManager.EffectHolder.Player);
        dogma.teleportEffect = Combat.Manager._settings.effectManager.manager.GetEffectByName("DogmaTeleport", EffectManager.EffectHolder.Player);
    }

    protected override void Fire()
    {
        dogma.colorHUD.GetNextColor();

        // Because zero means no mark, a mark at exactly the world origin counts as none, and the
        // next fire marks again instead of teleporting.
        if (dogma.lastPosition == Vector3.zero)
        {
            dogma.lastPosition = dogma.transform.position;
            dogma.currentSetPosEffect = new Effect(dogma.setPositionEffect).StartEffect(dogma.transform.position);
        }
        else
        {
            dogma.transform.position = dogma.lastPosition;
            dogma.lastPosition = Vector3.zero;
            new Effect(dogma.teleportEffect).StartEffect(dogma.transform.position);

            if(dogma.currentSetPosEffect != null)
            {
                Object.Destroy(dogma.currentSetPosEffect);
            }

        }
    }

    protected override void SoulFire()
    {
        if (dogma.ship.blockEquipment[dogma.GetType().ToString()]
                   || !Combat.Manager.damageManager.TakeDamageBySpirit(dogma.settings.cost,
                    dogma.isSpellUseStructure, dogma.spellMultyCount)
           )
            return;

        base.SoulFire();
    }
}
