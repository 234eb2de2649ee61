/*
 * Drives an enemy that toggles its own immunity on each shot and heals damaged enemies around it
 * once per second. Fire plays the optional animation and calls Shoot, which flips isEnabled. When
 * the flag was set, the HealthPoint is disabled, the immune effect is shown and the ship is tinted
 * gray; otherwise health is re-enabled and the colors return to white. The first Shoot that
 * happens while special fire is allowed starts Heal through AdditionalAction. isCoroutineStarted
 * keeps a second heal loop from starting until Heal ends.
 */
using RoleSystem;
using System.Collections;
using System.Collections.Generic;
using Ships;
using static Ships.Enemy;
using UnityEngine;
using Weapons;

public class BaseHighPriestessWeaponMediator : BaseWeaponMediator
{
    protected HighPriestessWeaponView highPriestessWeaponView;
    public virtual void registerWeapon()
    {
        base.registerWeapon(highPriestessWeaponView);
    }
    
    protected override void Register()
    {
        base.Register();
        highPriestessWeaponView._settings = view._settings as Settings.DroneSettings.GargoyleSettings;

        highPriestessWeaponView.enemyMask = LayerMask.GetMask("Enemy");
        highPriestessWeaponView.projectilesMask = LayerMask.GetMask("PlayerProjectile", "BouncePlayerProjectile");
        
        // Creates a looping audio source on this object for the heal sound.
        highPriestessWeaponView.healSFX = ShipConstructor.CreateLoopSource(gameObject, highPriestessWeaponView.sfxManager.source,
            highPriestessWeaponView.sfxManager.enemiesSpecial.gargouleHeal);
    }


    public override void AdditionalAction(GameObject ship)
    {
        StartCoroutine(Heal());
        highPriestessWeaponView.isCoroutineStarted = true;
    }

    /// <summary>
    /// Turns the immune visual on or off and tints every mesh of the ship gray for immune or white
    /// otherwise.
    /// </summary>
    private void OnImmune(bool isImmune)
    {
        highPriestessWeaponView.immuneEffect.SetActive(isImmune);
        foreach (var shipPartMesh in view.baseShip.MeshList)
        {
            if (isImmune)
            {
                shipPartMesh.color = Color.gray;
            }
            else
            {
                shipPartMesh.color = Color.white;
                
            }
        }
    }

    public override EnemyProjectile Shoot(float damageModifier)
    {
        // Calls alternate. A call made with isEnabled true makes the ship immune and clears the
        // flag, and the next call restores it.
        if (highPriestessWeaponView.isEnabled)
        {
            if (highPriestessWeaponView.hp != null)
            {
                highPriestessWeaponView.hp.enabled = false;
            }
            
            OnImmune(true);
            highPriestessWeaponView.sfxManager.PlaySound(highPriestessWeaponView.sfxManager.enemiesSpecial.gargouleUnhittable);
        }
        else
        {
            if (highPriestessWeaponView.hp != null)
            {
                highPriestessWeaponView.hp.enabled = true;
            }
            OnImmune(false);
        }
        highPriestessWeaponView.isEnabled = !highPriestessWeaponView.isEnabled;
        
        // Starts healing only when no heal loop is running and special fire is permitted.
        if (!highPriestessWeaponView.isCoroutineStarted && (highPriestessWeaponView.baseShip.CanFire() & FireModes.CanSpecialFire) == FireModes.CanSpecialFire)
        {
            AdditionalAction(null);
        }
        
        return null;
    }

    private IEnumerator Heal()
    {
        // The loop ends as soon as special fire is no longer allowed. The flag is then cleared, so
        // a later Shoot can restart it.
        while ((highPriestessWeaponView.baseShip.CanFire() & FireModes.CanSpecialFire) == FireModes.CanSpecialFire)
        {
            RaycastHit2D[] hits = Physics2D.CircleCastAll(transform.position, highPriestessWeaponView._settings.healRadius,
                Vector2.zero, 0, highPriestessWeaponView.enemyMask);

            if ((highPriestessWeaponView.baseShip.CanFire() & FireModes.CanSpecialFire) == FireModes.CanSpecialFire)
            {
                foreach (RaycastHit2D raycast in hits)
                {
                    if (raycast.transform.gameObject.activeSelf)
                    {
                        HealthPoint hp = raycast.collider.GetComponent<HealthPoint>();

                        // Enemies already at full health are skipped.
                        if (hp && hp.maxHeathPoints != hp._healthPoints)
                        {
                            
                            if (!highPriestessWeaponView.healedThisFrame.Contains(hp))
                            {
                                highPriestessWeaponView.healedThisFrame.Add(hp);
                            }

                            highPriestessWeaponView.healedThisFrame.Add(hp);
                            // Heals once per hit per tick. For example, healedHP 5 on an enemy at
                            // 40 of 50 leaves it at 45 after one second.
                            hp.Heal(highPriestessWeaponView._settings.healedHP);
                            
                        }
                    }
                }
            }
            
            yield return new WaitForSeconds(1);
        }

        highPriestessWeaponView.isCoroutineStarted = false;

    }

    /// <summary>
    /// Replaces healedThisFrame with an empty list after the frame ends, then roughly every second.
    /// </summary>
    private IEnumerator ResetList()
    {
        while (true)
        {
            yield return new WaitForEndOfFrame();
            highPriestessWeaponView.healedThisFrame = new List<HealthPoint>();
            yield return new WaitForSeconds(1);
        }
    }
    protected override IEnumerator Fire()
    {
        if (highPriestessWeaponView.Anim != null)
            yield return highPriestessWeaponView.StartCoroutine(FireAnimation(0.4f));
            
        // Passes the Damage stat, though Shoot does not read its argument.
        Shoot(highPriestessWeaponView.roleSystem.GetStat(RoleSystemInstance.CalculatedStats.Damage));
        yield return null;
    }
}
