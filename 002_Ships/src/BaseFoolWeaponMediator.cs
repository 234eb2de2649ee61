/*
 * Fires spread shots for a drone weapon and applies a debuff that keeps pushing the player ship
 * sideways. AdditionalAction hands the ship's AddDebuff signal a Debuff that wraps AddDebuff and
 * RemoveDebuff. AddDebuff counts stacks in the ship's debuffsCount under FoolCounter. On the first
 * stack only, it plays an effect and starts MovePlayerShip, which dispatches one move direction
 * every frame until RemoveDebuff brings the counter back to zero. Fire optionally plays the fire
 * animation and then starts the base firing routine, which uses Shoot to spawn pooled projectiles.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using static Ships.HUDManager;
using static Common;
using Ships;

public class BaseFoolWeaponMediator : BaseWeaponMediator
{
    private bool startDebuff = true;

    private Debuff debuff;

    protected Weapons.FoolWeaponView foolWeaponView;

    public virtual void registerWeapon()
    {
        base.registerWeapon(foolWeaponView);
    }

    protected override void Register()
    {
        base.Register();

        foolWeaponView._settings = view._settings as Settings.DroneSettings.SuccubusSettings;
        foolWeaponView.debuffEffect = Combat.Manager._settings.effectManager.manager.GetEffectByName("FoolDebuff", Ships.EffectManager.EffectHolder.Player);
    }

    public override void AdditionalAction(GameObject ship)
    {
        var playerShip = ship.GetComponent<Ship>();
        var moveState = playerShip.blockMovementController;

        // A fresh Debuff is built for every hit, so each hit carries its own add and remove
        // callbacks, and all of them share the FoolCounter key.
        this.debuff = new Debuff(this.AddDebuff, this.RemoveDebuff, BuffsAndDebuffsComponents.FoolCounter);

        playerShip.AddDebuff.Fire(this.debuff, moveState, 1.0f);
    }

    public override Weapons.EnemyProjectile Shoot(float damageModifier)
    {
        var vo = new PoolObjectVO(foolWeaponView._settings.projectile.gameObject, transform.position, transform.rotation);

        // The pool signal is expected to fill vo.newGameObject, which is read right after the
        // dispatch.
        ReuseObjectInPoolSignal.Dispatch(vo);

        Weapons.EnemyProjectile projectile = vo.newGameObject.GetComponent<Weapons.EnemyProjectile>();

        projectile.transform.SetParent(foolWeaponView.projectileParent);
        // The shot angle is drawn uniformly from -arcSize to +arcSize, so shots scatter evenly on
        // both sides of the base direction.
        projectile.GetComponent<Rigidbody2D>().velocity = GetVelocityVector(UnityEngine.Random.Range(-foolWeaponView._settings.arcSize, foolWeaponView._settings.arcSize), foolWeaponView._settings.projectileSpeed);
        projectile.damage = foolWeaponView.baseDamage * damageModifier;

        return projectile;
    }

    public void AddDebuff(Ship ship)
    {
        // The key is created at zero on first use so the increment below never fails on a missing
        // key.
        if (ship.debuffsCount.ContainsKey(BuffsAndDebuffsComponents.FoolCounter) == false)
        {
            ship.debuffsCount.Add(BuffsAndDebuffsComponents.FoolCounter, 0);
        }

        ship.debuffsCount[BuffsAndDebuffsComponents.FoolCounter]++;

        var randomState = UnityEngine.Random.Range(0, 2) == 0 ? false : true;

        // Only the first stack starts an effect and a movement loop, and later stacks only raise
        // the count. For example, two hits take the count to 1 and then 2, but only one loop runs,
        // and it stops only after both stacks are removed.
        if (ship.debuffsCount[BuffsAndDebuffsComponents.FoolCounter] > 1)
        {
            return;
        }

        var effect = new Ships.Effect(foolWeaponView.debuffEffect);

        // The effect is turned to +90 degrees on Y for a rightward push and to -90 for a leftward
        // one, matching the direction passed to MovePlayerShip.
        if (randomState)
        {
            effect.effect.transform.localEulerAngles = new Vector3(effect.effect.transform.localEulerAngles.x, 90.0f, effect.effect.transform.localEulerAngles.z);
        }
        else
        {
            effect.effect.transform.localEulerAngles = new Vector3(effect.effect.transform.localEulerAngles.x, -90.0f, effect.effect.transform.localEulerAngles.z);
        }

        effect.StartEffect(ship.transform.position, ship.transform);

        // The loop runs on GameManager's behaviour rather than on this mediator.
        GameManager.instance.StartCoroutine(this.MovePlayerShip(ship, randomState));
    }

    private IEnumerator MovePlayerShip(Ship ship, bool isRight)
    {
        // Waiting for end of frame gives one push per frame. The method then restarts itself as a
        // new coroutine instead of looping.
        yield return new WaitForEndOfFrame();

        if (ship.debuffsCount[Ships.HUDManager.BuffsAndDebuffsComponents.FoolCounter] > 0)
        {
            if (isRight)
            {
                ship.fighter.RightMoveSignal.Dispatch();
            }
            else
            {
                ship.fighter.LeftMoveSignal.Dispatch();
            }

            GameManager.instance.StartCoroutine(this.MovePlayerShip(ship, isRight));
            // The movement-block flag stays set while pushes continue, and it is cleared on the
            // pass that finds the counter at zero, which also ends the chain.
            ship.blockMovementController = true;
        }
        else
        {
            ship.blockMovementController = false;
        }
    }

    private void RemoveDebuff(Ship ship)
    {
        ship.debuffsCount[BuffsAndDebuffsComponents.FoolCounter]--;
    }

    private void UnloadScene(UnityEngine.SceneManagement.Scene agr1)
    {
        if (agr1.name.Contains("Combat"))
        {
            UnityEngine.SceneManagement.SceneManager.sceneUnloaded -= UnloadScene;
        }
    }

    protected override IEnumerator Fire()
    {
        if (foolWeaponView.Anim)
        {
            yield return foolWeaponView.StartCoroutine(this.FireAnimation(0.4f));
        }

        foolWeaponView.StartCoroutine(base.Fire());
    }
}
