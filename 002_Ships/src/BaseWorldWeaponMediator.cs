/*
 * Runs the world drone's weapon: each shot has a chance to debuff the player ship, freezing the
 * ship and the starfield. Register builds a Debuff whose add and remove callbacks are AddDebuff
 * and RemoveDebuff, and finds the ship and starfield. AddDebuff raises the ship's WorldCounter and
 * starts BlockPlayerShip only when the count goes from 0 to 1. That routine re-checks at each end
 * of frame, keeping the ship blocked and the starfield paused while the count is above zero, then
 * releases both. RemoveDebuff lowers the count.
 */
using System.Collections;
using Settings;
using static Ships.HUDManager;
using UnityEngine;
using Weapons;
using Ships;

public class BaseWorldWeaponMediator : BaseWeaponMediator
{
    private Debuff debuff;
    private ParticleSystem         starfield;

    protected WorldWeaponView worldWeaponView;

    public virtual void registerWeapon()
    {
        base.registerWeapon(worldWeaponView);
    }

    protected override void Register()
    {
        base.Register();
        worldWeaponView._settings = view._settings as DroneSettings.WorldSettings;
        debuff = new Debuff(AddDebuff, RemoveDebuff, BuffsAndDebuffsComponents.WorldCounter);
        worldWeaponView.playerShip = UnityEngine.Object.FindObjectOfType<Ship>();
        // The starfield particle system is the first child of the StarfieldMainController.
        starfield = UnityEngine.Object.FindObjectOfType<StarfieldMainController>().transform.GetChild(0)
                                      .GetComponent<ParticleSystem>();
        worldWeaponView.starfieldController = UnityEngine.Object.FindObjectOfType<StarfieldMainController>();
        // The controller's speed and velocity update time are captured on the view at
        // registration.
        worldWeaponView.starfieldSpeed = worldWeaponView.starfieldController.speed;
        worldWeaponView.starfieldTimeUpdate = worldWeaponView.starfieldController.updateVelocityTime;
    }

    public override EnemyProjectile Shoot(float damageModifier)
    {
        // The integer range yields 0 to 99, so a chanceDebuff of 30 applies the debuff on draws 0
        // to 29, a 30% chance.
        var chance = Random.Range(0, 100);
        if (worldWeaponView.playerShip && chance < worldWeaponView._settings.chanceDebuff)
        {
            if (worldWeaponView.Anim)
            {
                worldWeaponView.StartCoroutine(FireAnimation(0.33f));
            }
            // debuffTime stores the value returned when the debuff is applied.
            worldWeaponView.debuffTime = worldWeaponView.playerShip.AddDebuff.Fire(debuff, false, worldWeaponView._settings.debuffTime);
        }
        return null;
    }

    protected override IEnumerator Fire()
    {
        // The damage argument is not used by Shoot.
        Shoot(0);
        yield return null;
    }
    private bool startDebuff = true;
    public void AddDebuff(Ship ship)
    {
        worldWeaponView.starfieldController.OnStop();
        starfield.Pause();
        // The counter entry is created the first time any world debuff reaches this ship.
        if (!ship.debuffsCount.ContainsKey(BuffsAndDebuffsComponents.WorldCounter))
        {
            ship.debuffsCount.Add(BuffsAndDebuffsComponents.WorldCounter, 0);
        }

        ship.debuffsCount[BuffsAndDebuffsComponents.WorldCounter]++;
        // The counter is per ship, so stacked debuffs share one blocking loop: with two active the
        // count is 2, and the loop keeps going until both are removed.
        if (ship.debuffsCount[BuffsAndDebuffsComponents.WorldCounter] > 1) return;

        ship.StartCoroutine(BlockPlayerShip(ship));
    }

    private IEnumerator BlockPlayerShip(Ship ship)
    {
        // Waiting for end of frame makes the check run once per frame.
        yield return new WaitForEndOfFrame();

        if (ship.debuffsCount[BuffsAndDebuffsComponents.WorldCounter] > 0)
        {
            // The routine restarts itself on the ship instead of looping, re-applying the blocks
            // each frame.
            ship.StartCoroutine(BlockPlayerShip(ship));
            ship.blockMovementController = true;
            ship.blockAttackController = true;
            worldWeaponView.starfieldController.OnStop();
            starfield.Pause();
            
        }
        else
        {
            ship.blockMovementController = false;
            ship.blockAttackController = false;
            worldWeaponView.starfieldController.OnStart();
            starfield.Play();
        }

    }
          
    private void RemoveDebuff(Ship ship)
    {
        // When the count reaches 0, BlockPlayerShip unblocks the ship and resumes the starfield on
        // its next check.
        ship.debuffsCount[BuffsAndDebuffsComponents.WorldCounter]--;
    }

    private void UnloadScene(UnityEngine.SceneManagement.Scene agr1)
    {
        // The handler unsubscribes itself from sceneUnloaded when a scene whose name contains
        // Combat unloads.
        if (agr1.name.Contains("Combat"))
        {
            UnityEngine.SceneManagement.SceneManager.sceneUnloaded -= UnloadScene;
        }
    }
}
