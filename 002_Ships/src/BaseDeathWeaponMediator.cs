/*
 * Drives a special enemy weapon that fires no projectile; it puts a timed debuff on the player's
 * ship, and while the debuff is active each damage event the player takes triggers an extra hit
 * from this enemy. Register copies the settings into the shared view. On the first registration it
 * runs Init and hooks scene changes so that state can be reset. Fire plays the optional animation
 * and calls Shoot, which fires the ship's AddDebuff signal with a Debuff built from the AddDebuff
 * and RemoveDebuff callbacks. Those callbacks subscribe and unsubscribe AdditionalDamage, and
 * Unlisten undoes them when the view is destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using Ships;
using UnityEngine;
using UnityEngine.SceneManagement;
using Weapons;

public class BaseDeathWeaponMediator : BaseWeaponMediator
{
    protected DeathWeaponView deathWeaponView;

    
    /// <summary>
    /// Needs deathWeaponView to be assigned first; DeathWeaponMediator sets it and then calls this
    /// after base.OnRegister.
    /// </summary>
    public virtual void registerWeapon()
    {
        base.registerWeapon(deathWeaponView);
        
        deathWeaponView.InitSignal.AddListener(Init);
    }
    
    public override void OnRemove()
    {
        base.OnRemove();
        deathWeaponView.InitSignal.RemoveListener(Init);
    }

    protected override void Register()
    {
        base.Register();
        // The as-cast gives null for any other settings type, and debuffTime and damageFromDebuff
        // are read from this field later.
        deathWeaponView._settings = view._settings as Settings.DroneSettings.BeholderSettings;

        // isInitialized lives on the view, so Init and the ClearMemory subscription happen once
        // until ClearMemory resets the flag.
        if (!deathWeaponView.isInitialized)
        {
            Init();
            deathWeaponView.isInitialized = true;
            SceneManager.activeSceneChanged += ClearMemory;
        }

        deathWeaponView.onDestroy += () =>
        {

        };
        // The ship's AddDebuff signal calls back into AddDebuff and RemoveDebuff through this
        // object.
        deathWeaponView.debuff = new Debuff(AddDebuff, RemoveDebuff, HUDManager.BuffsAndDebuffsComponents.BeholderCount);
        // Expects the cast particle system on child index 1.
        deathWeaponView.beholderCast = transform.GetChild(1).GetComponent<ParticleSystem>();
        deathWeaponView.debuffEffect = Combat.Manager._settings.effectManager.manager.GetEffectByName("BeholderDebuff",EffectManager.EffectHolder.Player);  
    }

    private void Init()
    {
        // A fresh list marks the state as live; Unlisten treats a null list as already cleared.
        deathWeaponView.buffDamage = new List<System.Func<float>>();
        Combat.mono.StartCoroutine(IInit());
    }

    IEnumerator IInit()
    {
        // Polls at the end of every frame because the player's ship may appear after this enemy;
        // the loop keeps waiting as long as no Ship exists.
        Ship ship = null;
        while (ship == null)
        {
            yield return new WaitForEndOfFrame();
            ship = FindObjectOfType<Ship>();
        }
        
        deathWeaponView.ship = ship;
    }
    /// <summary>
    /// When either scene is Combat and a DeathWeaponView is found, the view is re-initialised and
    /// the subscription stays. When neither scene is Combat, the shared fields are cleared and the
    /// handler unsubscribes, so the next Register runs Init again.
    /// </summary>
    private void ClearMemory(Scene scene1, Scene scene2)
    {

        if (scene1.name == "Combat" || scene2.name == "Combat")
        {
            DeathWeaponView deathWeaponView = FindObjectOfType<DeathWeaponView>();

            if (deathWeaponView)
            {
                deathWeaponView.Init();
                return;
            }
        }
        else
        {
            deathWeaponView.isInitialized = false;
            deathWeaponView.buffDamage = null;
            deathWeaponView.currentEffect = null;
            deathWeaponView.ship = null;

            SceneManager.activeSceneChanged -= ClearMemory;
        }
    }

    
    
    public override void AdditionalAction(GameObject ship)
    {
    }

    public override EnemyProjectile Shoot(float damageModifier)
    {
        // Play(true) also starts child particle systems.
        deathWeaponView.beholderCast.Play(true);
        if (deathWeaponView.ship)
        {
            // The returned time is stored as debuffTime, which AddDebuff uses as the effect
            // duration. Without a ship, only the cast plays.
            deathWeaponView.debuffTime = deathWeaponView.ship.AddDebuff.Fire(deathWeaponView.debuff, false, deathWeaponView._settings.debuffTime);
        }
        return null;
    }

    void Unlisten()
    {
        if (deathWeaponView.buffDamage == null)
            return;
        
        if (deathWeaponView.buffDamage.Contains(TakeDamage))
        {
            deathWeaponView.buffDamage.Remove(TakeDamage);
        }
        
        
        
        if (deathWeaponView.currentEffect != null)
        {
            deathWeaponView.currentEffect.StopEffect(true);
        }

        Combat.Manager.damageManager.playerTakenDamageSignal.RemoveListener(AdditionalDamage);
    }
    
    /// <summary>
    /// Starts at most one visual per ship, keyed on ship.debuffEffect. The damage listener and
    /// Unlisten hook are still added even when a visual already exists.
    /// </summary>
    private void AddDebuff(Ship ship)
    {
        if (ship.debuffEffect == null)
        {
            deathWeaponView.currentEffect = new Effect(deathWeaponView.debuffEffect);
            deathWeaponView.currentEffect.StartEffect(ship.transform.position, deathWeaponView.debuffTime, ship.transform);
            ship.debuffEffect = deathWeaponView.currentEffect;
        }
        Combat.Manager.damageManager.playerTakenDamageSignal.AddListener(AdditionalDamage);
        // Samples the damage once per debuff. For example, damageFromDebuff 0.5 and a Damage stat
        // of 20 give 10 per extra hit for the whole debuff.
        deathWeaponView.takeDamage = TakeDamage();
        deathWeaponView.onDestroy += Unlisten;
    }

    private void AdditionalDamage(TakeDamageVO takeDamageVO)
    {
        // This enemy is the source and the amount is the stored value; the incoming event only
        // supplies the effect holder.
        TakeDamageVO vo = new TakeDamageVO(deathWeaponView.gameObject, null, deathWeaponView.takeDamage, takeDamageVO.effectHolder, true);
        Combat.Manager.damageManager.TakeDamage(vo);
    }
    
    private void RemoveDebuff(Ship ship)
    {
        Combat.Manager.damageManager.playerTakenDamageSignal.RemoveListener(AdditionalDamage);
        if (deathWeaponView.currentEffect != null)
        {
            deathWeaponView.currentEffect.StopEffect(true);
            ship.debuffEffect = null;
            deathWeaponView.currentEffect = null;
        }
        deathWeaponView.onDestroy -= Unlisten;
    }
    
    public float TakeDamage() => deathWeaponView._settings.damageFromDebuff * deathWeaponView.roleSystem.GetStat(RoleSystem.RoleSystemInstance.CalculatedStats.Damage);



    protected override IEnumerator Fire()
    {
        if (deathWeaponView.Anim != null)
            yield return deathWeaponView.StartCoroutine(FireAnimation(0.3f));
            
        // Shoot ignores its modifier, so 0 is passed.
        Shoot(0);
        yield return null;
    }
}
