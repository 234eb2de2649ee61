/*
 * Routes damage aimed at the player ship through armor and then an ordered list of damage takers,
 * and raises the death signal when the takers cannot absorb it all. ConfigureDamageManager creates
 * that list, so listeners may only be added after it has run, and it binds the public signals to
 * the handlers. Amounts taken are summed and shown as one HUD label per physics step.
 */
using System;
using System.Collections.Generic;
using Ships;
using UnityEngine;
using UnityEngine.SceneManagement;
using static Combat;
using RoleSystem;

namespace Dominions
{
    public class DamageManager : MonoBehaviour
    {
        /// <summary>
        /// SpecialDamage runs these in insertion order, and each one maps the taker and the running
        /// amount to a new amount.
        /// </summary>
        private readonly List<Func<object, float, float>> specialModifiers = new List<Func<object, float, float>>();
        public RoleSystemInstance roleSystem;
        private Signal deathSignal;

        private float damageLastFrame;

        private List<ITakenDamage> takeDamage;

        public void AddListener(ITakenDamage listener)
        {
            takeDamage.Add(listener);
        }

        public void AddListener(Func<object, float, float> listener)
        {
            specialModifiers.Add(listener);
        }

        public void AddListenerOnTheTop(ITakenDamage listener)
        {
            // Placed first, the listener reduces each TakeDamage hit before the other takers, as
            // long as it is neither Energy nor HealthPoint.
            takeDamage.Insert(0, listener);
        }

        public void RemoveListener(ITakenDamage listener)
        {
            takeDamage.Remove(listener);
        }

        public void RemoveListener(Func<object, float, float> listener)
        {
            specialModifiers.Remove(listener);
        }

        /// <summary>
        /// Sets the manager up for the player ship whose role system is given: an empty taker list
        /// (CreateShipMediator then adds the ship's Energy, HealthPoint and Spirit), death raised
        /// on Combat.PlayerDeathSignal, the damage signals bound to their handlers, and the HUD
        /// damage label summed each physics step. Configuring again, as a new ship does, replaces
        /// the earlier setup.
        /// </summary>
        public void ConfigureDamageManager(RoleSystemInstance roleSystem)
        {
            this.roleSystem = roleSystem;
            takeDamage = new List<ITakenDamage>();
            deathSignal = PlayerDeathSignal;

            // Removing before adding keeps each handler bound only once, however often the manager
            // is configured.
            playerTakenDamageSignal.RemoveListener(TakeDamage);
            playerTakenDamageSignal.AddListener(TakeDamage);
            playerTakenSpecialDamageSignal.RemoveListener(SpecialDamage);
            playerTakenSpecialDamageSignal.AddListener(SpecialDamage);
            playerTakeDamageBypassShieldSignal.RemoveListener(TakeDamageBypassShield);
            playerTakeDamageBypassShieldSignal.AddListener(TakeDamageBypassShield);
            playerTakeDamageByPowersSignal.RemoveListener(PlayerTakeDamageByPowerShowNum);
            playerTakeDamageByPowersSignal.AddListener(PlayerTakeDamageByPowerShowNum);

            StopAllCoroutines();
            damageLastFrame = 0;
            StartCoroutine(FixedUpdateCor());
        }

        float CalculateDamage(float damage)
        {
            // Armor and then additional armor each cut the hit by a percentage, and each result is
            // clamped between zero and its input. For example, 50 damage with Armor 20 gives 40,
            // and AdditionalArmor 50 then gives 20. Negative armor cannot raise the damage.
            var waitDamage = Mathf.Clamp(damage - damage * (roleSystem.GetStat(RoleSystemInstance.CalculatedStats.Armor) / 100f), 0, damage);
            waitDamage = Mathf.Clamp(waitDamage - waitDamage * (roleSystem.GetStat(RoleSystemInstance.CalculatedStats.AdditionalArmor) / 100f), 0, waitDamage);
            return waitDamage;
        }

        public void TakeDamage(TakeDamageVO takeDamageVO)
        {
            if (!takeDamageVO.ignoreArmor)
                takeDamageVO.damage = CalculateDamage(takeDamageVO.damage);

            // With no takers the hit is dropped after the armor step, and nothing is counted.
            if (takeDamage.Count == 0) return;
            // A leading taker that is neither Energy nor HealthPoint reduces the hit first, and
            // its return value becomes the damage that is counted and passed on.
            if (takeDamage[0].GetType() != typeof(Energy) && takeDamage[0].GetType() != typeof(HealthPoint))
                takeDamageVO.damage = takeDamage[0].Decrease(takeDamageVO.damage);
            // Counted before the takers absorb it, so the label shows the whole hit.
            damageLastFrame += takeDamageVO.damage;
            float remainingDamage = 0;
            float damageLeft = takeDamageVO.damage;
            // Spirit takers are skipped. Each taker gets the previous taker's remainder, and the
            // loop stops at the first one that reports 0 or less.
            foreach (var taker in takeDamage)
                if (taker.GetType() != typeof(Spirit))
                {
                    remainingDamage = taker.Decrease(damageLeft);
                    damageLeft = remainingDamage;
                    if (remainingDamage <= 0)
                        break;
                }
            // Damage left over after the takers raises death. If every taker is Spirit, the
            // remainder stays 0.
            if (remainingDamage > 0)
                deathSignal.Dispatch();
        }

        void TakeDamageBypassShield(TakeDamageVO takeDamageVO)
        {
            if (!takeDamageVO.ignoreArmor)
                takeDamageVO.damage = CalculateDamage(takeDamageVO.damage);
            if (takeDamage.Count == 0) return;
            damageLastFrame += takeDamageVO.damage;
            // Goes straight to the taker whose type is named HealthPoint, and whatever it cannot
            // absorb raises death.
            takeDamageVO.damage = takeDamage.Find(taker => taker.GetType().Name == "HealthPoint").Decrease(takeDamageVO.damage);
            if (takeDamageVO.damage > 0)
                deathSignal.Dispatch();
        }

        /// <summary>
        /// Takes a power's cost from structure only when the HealthPoint holds more than the hit.
        /// With 30 health, a 30-point hit returns false and takes nothing, while a 29-point hit is
        /// taken and returns true. The dispatch then adds the hit to the label total.
        /// </summary>
        public bool TakeDamageByPowers(TakeDamageVO takeDamageVO)
        {
            if (!takeDamageVO.ignoreArmor)
                takeDamageVO.damage = CalculateDamage(takeDamageVO.damage);
            var hp = takeDamage.Find(_taker => _taker.GetType().Name == "HealthPoint");
            if (hp == null)
                return false;
            if ((hp as HealthPoint)._healthPoints > takeDamageVO.damage)
            {
                hp.Decrease(takeDamageVO.damage);
                playerTakeDamageByPowersSignal.Dispatch(takeDamageVO);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Runs after TakeDamageByPowers has already subtracted the hit. It redoes the armor step
        /// unless ignoreArmor is set, and it only adds to the label total.
        /// </summary>
        void PlayerTakeDamageByPowerShowNum(TakeDamageVO takeDamageVO)
        {
            if (!takeDamageVO.ignoreArmor)
                takeDamageVO.damage = CalculateDamage(takeDamageVO.damage);
            var hp = takeDamage.Find(_taker => _taker.GetType().Name == "HealthPoint");
            if ((hp as HealthPoint)._healthPoints > takeDamageVO.damage)
            {
                damageLastFrame += takeDamageVO.damage;
            }
        }

        /// <summary>
        /// Announces the cost, then pays it from Spirit if enough is stored. Otherwise, with
        /// useStructure, cost times multyCount goes to TakeDamageByPowers, so a cost of 10 with 6
        /// spirit and a multyCount of 1.5 tries a 15-point hit.
        /// </summary>
        public bool TakeDamageBySpirit(float cost, bool useStructure = false, float multyCount = 1f)
        {
            playerTakeDamageBySpiritSignal.Dispatch(cost);
            var spirit = takeDamage.Find(_taker => _taker.GetType() == typeof(Spirit));
            if (spirit != null && (spirit as Spirit).spirit >= cost)
            {
                spirit.Decrease(cost);
                return true;
            }
            if (useStructure)
            {
                var takeDamageVO = new TakeDamageVO(null, null, cost * multyCount, EffectManager.EffectHolder.Player);
                return TakeDamageByPowers(takeDamageVO);
            }
            return false;
        }

        public Signal<TakeDamageVO> playerTakeDamageBypassShieldSignal = new Signal<TakeDamageVO>();
        public Signal<TakeDamageVO> playerTakenSpecialDamageSignal = new Signal<TakeDamageVO>();
        public Signal<TakeDamageVO> playerTakenDamageSignal = new Signal<TakeDamageVO>();
        public Signal<TakeDamageVO> playerTakeDamageByPowersSignal = new Signal<TakeDamageVO>();
        public Signal<float> playerTakeDamageBySpiritSignal = new Signal<float>();


        System.Collections.IEnumerator FixedUpdateCor()
        {
            while (true)
            {
                if (damageLastFrame != 0)
                {
                    // Shown negated and truncated toward zero, so 12.7 damage shows as -12.
                    Combat.Manager._settings.hudManager.AddDamageLabel(roleSystem.transform.position, (int)(-damageLastFrame), 1, Color.white);
                    damageLastFrame = 0;
                }
                yield return new WaitForFixedUpdate();
            }

        }

        void SpecialDamage(TakeDamageVO takeDamageVO)
        {
            var dmg = takeDamageVO.damage;
            foreach (var modifier in specialModifiers)
            {
                dmg = modifier.Invoke(takeDamageVO.taker, dmg);
            }

            takeDamageVO.damage = dmg;
            // Armor applies after the modifiers, inside TakeDamage. For example, 100 damage
            // through a halving modifier and then one adding 5 arrives as 55.
            TakeDamage(takeDamageVO);
        }
    }
}
