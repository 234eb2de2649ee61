/*
 * Base for power mediators. It connects a Power view to its side's fire signals, the collision
 * manager and shared configuration, and leaves projectile creation and hit handling to subclasses.
 * A subclass registers its typed view through RegisterPower. SetUpSignal then calls SetUp, which
 * picks the side, loads costs by reflection, hooks listeners, loads hit effects and ends with
 * GetAdditionalSettings. Each fire press runs the shoot method and then a cooldown coroutine. The
 * cooldown blocks the mode's blockEquipment key on the ship until the offset passes. OnDestroy
 * detaches the same listeners.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using static Common;
using Ships;
using UnityEngine;
using Weapons;

public abstract class BasePowerMediator : MonoBehaviour
{
    /// <summary>
    /// Set by RegisterPower. SetUp, the shoot and cooldown handlers and OnRemove all dereference
    /// it.
    /// </summary>
    private Power view;

    private void Start()
    {
        OnRegister();
    }

    private void OnDestroy()
    {
        OnRemove();
    }

    protected virtual void RegisterPower(Power view)
    {
        this.view = view;

        view.GetVelocityVectorSignal.AddListener(GetVelocityVector);
        view.MainShootSignal.AddListener(MainShoot);
        view.AlternativeShootSignal.AddListener(AlterShoot);
        view.SetUpSignal.AddListener(SetUp);

        // Runs after view is stored because StartRegister reads it.
        StartRegister();
    }

    public virtual void OnRegister()
    {

    }

    public virtual void OnRemove()
    {
        // Fire signals are removed through MainFireSignal and AlterFireSignal. Both read IsRight,
        // so they select the same side AddListenerPower used.
        view.GetVelocityVectorSignal.RemoveListener(GetVelocityVector);
        view.MainShootSignal.RemoveListener(MainShoot);
        view.AlternativeShootSignal.RemoveListener(AlterShoot);
        view.SetUpSignal.RemoveListener(SetUp);

        MainFireSignal.RemoveListener(FirstShoot);
        MainFireSignal.RemoveListener(MainCountdown);
        AlterFireSignal.RemoveListener(SecShoot);
        AlterFireSignal.RemoveListener(AlterCountdown);
    }

    protected virtual void StartRegister()
    {
        // The Ship is taken from the parent, so the mediator must sit directly under the ship
        // object.
        view.ship = transform.parent.GetComponent<Ship>();
        view.isInitMediator = true;
    }

    public virtual void SetUp(bool isFirst)
    {
        Power.PowerLocation powerEnum = isFirst ? Power.PowerLocation.LeftPower : Power.PowerLocation.RightPower;
        WeaponSetup weaponSetup = manager.constantSetupScriptable.weaponSettings;
       

        // IsRight has to be set before AddListenerPower, which picks the fire signals from it. The
        // first power goes on the left.
        view.IsRight = !isFirst;
        view.roleSystem = transform.parent.GetComponent<RoleSystem.RoleSystemInstance>();

        
        // Reads the damageSetup field named exactly like the power's type. Without such a field,
        // GetField returns null and GetValue throws.
        Weapons.PowersCosts.WeaponSetup weaponCosts = weaponSetup.damageSetup.GetType().GetField(view.GetType().Name).GetValue(weaponSetup.damageSetup) as Weapons.PowersCosts.WeaponSetup;
        AddListenerPower();

        RoleSystem.FewAdditionalPointsTo additionalPoints =
        ShipUtilities.GetAdditionalPointsInfo<RoleSystem.FewAdditionalPointsTo>(manager.constantSetupScriptable.roleSystemSettings.powersAdditionalConstants, view.GetType().Name);
        
        ShipUtilities.SetRoleSystemModifiers(additionalPoints.GetType().GetFields(), additionalPoints, view.roleSystem);
        
        LoadProjectilesData(weaponCosts);
        // The EX hooks are attached one frame later; see SetEX.
        StartCoroutine(SetEX(weaponCosts));

        string powerName = view.GetType().Name;
        // The entry whose name equals the type name is chosen. Null leaves the power without fire
        // or hit sounds.
        view.playerSFX = Array.Find(manager.SFXManager.playerProjSFX, ppSFX => ppSFX.name == powerName );

        

        if (view.playerSFX != null)
        {
            Combat.Manager.collisionManager.AddAudioEffect("Main", powerEnum, 
                col => { PlaySound(view.playerSFX.alterMode.GetHitSound(), col); });
            Combat.Manager.collisionManager.AddAudioEffect("Alter", powerEnum, 
                col => { PlaySound(view.playerSFX.alterMode.GetHitSound(), col); });
        }
        // Handlers are registered per channel name and side, each paired with its mode's
        // hit-effect callback.
        Combat.Manager.collisionManager.AddListener("EnemyMain", MainProjectileActionWhenCollideWithEnemyShip, powerEnum, MainProjectileHitEffect);
        Combat.Manager.collisionManager.AddListener("BorderMain", MainProjectileActionWhenCollideWithBorder, powerEnum, MainProjectileHitEffect);
        Combat.Manager.collisionManager.AddListener("EnemyAlter", AlterProjectileActionWhenCollideWithEnemyShip, powerEnum, AlterProjectileHitEffect);
        Combat.Manager.collisionManager.AddListener("BorderAlter", AlterProjectileActionWhenCollideWithBorder, powerEnum, AlterProjectileHitEffect);

        view.mainShoot += view.MainShoot;
        view.alterShoot += view.AlternativeShoot;

        view._mainProjectileHitEffect = Combat.Manager._settings.effectManager.manager.GetEffectByName(view.GetType().Name + "MainHit",
                                                EffectManager.EffectHolder.Player);
        view._alterProjectileHitEffect = Combat.Manager._settings.effectManager.manager.GetEffectByName(view.GetType().Name + "AlterHit",
                                            EffectManager.EffectHolder.Player);


        // Cooldowns are in seconds. Zero or negative skips the Countdown block.
        view.mainShootOffset = weaponCosts.mainMode.timeBetweenShooting;
        view.alterShootOffset = weaponCosts.alternativeMode.timeBetweenShooting;

        GetAdditionalSettings(weaponSetup);

        // Both keys start unblocked. FirstShoot, SecShoot and Countdown index them, so they must
        // exist before any fire press.
        view.ship.blockEquipment.Add(view.GetType().ToString() + "Main", false);
        view.ship.blockEquipment.Add(view.GetType().ToString() + "Alter", false);

        // When the ship is reused, OnReuse restores these keys and clears the cooldown flags.
        view.ship.ReuseSignal.AddListener(OnReuse);
    }

    private void OnReuse()
    {
        // Handles both an existing and a missing key.
        if (!view.ship.blockEquipment.ContainsKey(view.GetType().ToString() + "Main"))
        {
            view.ship.blockEquipment.Add(view.GetType().ToString() + "Main", false);
        }
        else
        {
            view.ship.blockEquipment[view.GetType().ToString() + "Main"] = false;
        }

        if (!view.ship.blockEquipment.ContainsKey(view.GetType().ToString() + "Alter"))
        {
            view.ship.blockEquipment.Add(view.GetType().ToString() + "Alter", false);
        }
        else
        {
            view.ship.blockEquipment[view.GetType().ToString() + "Alter"] = false;
        }

        view.isMainCoroutineStarted = false;
        view.isAlterCoroutineStarted = false;
    }

    private void AddListenerPower()
    {

        if (view.IsRight == true)
        {
            
            // FirstShoot is added before MainCountdown. With in-order dispatch, the shot reads the
            // block before the countdown sets it.
            Combat.MainFireRightPower.AddListener(FirstShoot);
            Combat.MainFireRightPower.AddListener(MainCountdown);


            Combat.AlterFireRightPower.AddListener(SecShoot);
            Combat.AlterFireRightPower.AddListener(AlterCountdown);
        }
        else
        {
            Combat.MainFireLeftPower.AddListener(FirstShoot);
            Combat.MainFireLeftPower.AddListener(MainCountdown);

            
            Combat.AlterFireLeftPower.AddListener(SecShoot);
            Combat.AlterFireLeftPower.AddListener(AlterCountdown);
        }

        
    }

    /// <summary>The fire signals of this power's side, the ones AddListenerPower listens to.</summary>
    private Signal MainFireSignal => view.IsRight ? (Signal)Combat.MainFireRightPower : Combat.MainFireLeftPower;

    private Signal AlterFireSignal => view.IsRight ? (Signal)Combat.AlterFireRightPower : Combat.AlterFireLeftPower;

    private void MainCountdown()
    {
        // Starts a coroutine on every press. Countdown drops any that arrive while a cooldown
        // runs.
        StartCoroutine(Countdown(view.mainShootOffset, MainFireSignal, true));
    }

    private void AlterCountdown()
    {
        StartCoroutine(Countdown(view.alterShootOffset, AlterFireSignal, false));
    }

    private void PlaySound(AudioClip sound, Collider2D collider)
    {
        // The hit sound plays only when the collider's bounds intersect the camera frustum planes
        // held by GameManager.
        if (GeometryUtility.TestPlanesAABB(GameManager.instance.frustumPanels, collider.bounds))
        {
            Common.manager.SFXManager.PlaySound(sound);
        }
    }

    protected abstract void MainProjectileActionWhenCollideWithEnemyShip(Collider2D col, Projectile projectile);

    protected abstract void AlterProjectileActionWhenCollideWithEnemyShip(Collider2D col, Projectile projectile);

    protected virtual void MainProjectileActionWhenCollideWithBorder(Collider2D col, Projectile projectile)
    {
        projectile.Destroy();
    }

    protected virtual void AlterProjectileActionWhenCollideWithBorder(Collider2D col, Projectile projectile)
    {
        projectile.Destroy();
    }

    public abstract void MainShoot(ProjectileVO vo);

    public abstract void AlterShoot(ProjectileVO vo);

    protected virtual void FirstShoot()
    {
        // The && short-circuit means energy is spent only after the block and delegate checks
        // pass. A failed SpendEnergy skips the shot and the animation.
        if (!view.ship.blockEquipment[view.GetType().ToString() + "Main"] && view.mainShoot != null && view.energy.SpendEnergy(view.mainProjectile.shotCost))
        {
            if (view.playerSFX != null)
                Common.manager.SFXManager.PlaySound(view.playerSFX.mainMode.GetMissleSound());
            // When the multicast delegate has several handlers, the returned projectile comes from
            // the last one.
            view.mainShoot().isRight = view.IsRight;
            FireAnim();
        }
    }

    protected virtual void SecShoot()
    {
        if (!view.ship.blockEquipment[view.GetType().ToString() + "Alter"] && view.alterShoot != null && view.energy.SpendEnergy(view.alterProjectile.shotCost))
        {
            if (view.playerSFX != null)
                Common.manager.SFXManager.PlaySound(view.playerSFX.alterMode.GetMissleSound());
            view.alterShoot().isRight = view.IsRight;
            FireAnim();
        }
    }

    private IEnumerator Countdown(float time, Signal signal, bool isMain)
    {
        // Example: with mainShootOffset 0.3, a press at t = 0 blocks Main until t = 0.3. Presses
        // before then are refused by FirstShoot, and their countdowns exit at the started-flag
        // check.
        if (time <= 0)
            yield break;

        if (isMain && view.isMainCoroutineStarted)
            yield break;
        else if (!isMain && view.isAlterCoroutineStarted)
            yield break;

        view.ship.blockEquipment[view.GetType().ToString() + (isMain ? "Main" : "Alter")] = true;

        if (isMain)
            view.isMainCoroutineStarted = true;
        else
            view.isAlterCoroutineStarted = true;

        // The block and the started flag are released together, so the next press can fire and
        // start a new cooldown.
        yield return new WaitForSeconds(time);

        view.ship.blockEquipment[view.GetType().ToString() + (isMain ? "Main" : "Alter")] = false;

        if (isMain)
            view.isMainCoroutineStarted = false;
        else
            view.isAlterCoroutineStarted = false;
    }

    protected abstract void MainEX();

    protected abstract void AlternativeEX();

    private IEnumerator SetEX(Weapons.PowersCosts.WeaponSetup shipSettings)
    {
        // Waits one frame so MainEX and AlternativeEX run after SetUp has returned, with
        // GetAdditionalSettings already applied.
        yield return null;

        MainEX();
        AlternativeEX();
    }

    private void LoadProjectilesData(Weapons.PowersCosts.WeaponSetup costs)
    {
        view.mainProjectile = costs.mainMode;
        view.alterProjectile = costs.alternativeMode;
    }

    protected abstract void GetAdditionalSettings(WeaponSetup settings);

    public void GetVelocityVector(GetVelocityVectorVO vo)
    {
        // Converts vo.angle to radians in place, so the caller sees the changed value.
        vo.angle *= Mathf.PI / 180;
        // The angle is clockwise from straight up: sin gives x and cos gives y. Example: 30
        // degrees at speed 10 gives (5, 8.66), and 90 degrees gives (10, 0).
        vo.result = new Vector3(Mathf.Sin(vo.angle), Mathf.Cos(vo.angle)) * vo.speed;
    }

    protected virtual void MainProjectileHitEffect(Projectile proj)
    { }

    protected virtual void AlterProjectileHitEffect(Projectile proj)
    { }

    protected float GetDamage(float baseDamage) {
        // Damage is baseDamage × the Damage stat plus the AdditionalDamage stat. Example: 10 × 1.5
        // + 2 = 17.
        return baseDamage * view.roleSystem.GetStat(RoleSystem.RoleSystemInstance.CalculatedStats.Damage) +
               view.roleSystem.GetStat(RoleSystem.RoleSystemInstance.CalculatedStats.AdditionalDamage);
    }

    protected virtual void FireAnim()
    {
        if (view.ship.animFighter)
            view.ship.StartCoroutine(FireAnimation(0.1f));
    }

    protected virtual IEnumerator FireAnimation(float time = 0.1f)
    {
        // Holds the Fire animator bool for the given time; FireAnim passes 0.1 seconds.
        view.ship.animFighter.SetBool("Fire", true);
        yield return new WaitForSeconds(time);
        view.ship.animFighter.SetBool("Fire", false);
    }
}
