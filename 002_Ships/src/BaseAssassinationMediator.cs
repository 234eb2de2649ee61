/*
 * Puts a mark on enemies that have no other enemy close by. The next damage to a marked enemy
 * sends it to the formation's exploseEnemy event, or costs it 15% of its maximum health if it is a
 * boss. OnStart looks up the sound set and the effect prefab, starts CheckEnemy on every enemy
 * already in the formation, and listens to CreateEnemySignal so later enemies get the same check.
 * Each CheckEnemy keeps assassination.currentEffects and the enemy's AdditionalDamage listener in
 * step: both are added together and removed together.
 */
using UnityEngine;
using System.Collections;
using static Ships.EffectManager;
using System;
using RoleSystem;

public class BaseAssassinationMediator : BaseActMediator
{
    protected Acts.Assassination assassination;
    protected virtual void RegisterAct(Acts.Assassination view)
    {
        assassination = view;
        base.RegisterAct(view);
    }

    protected override void OnStart()
    {
        assassination.sfxArray = Array.Find(Common.manager.SFXManager.actsSFX, obj => obj.actName == TacticNames.Assassination);
        Combat.CreateEnemySignal.AddListener(AddCheck);
        assassination.effectPrefab = Combat.Manager._settings.effectManager.manager.GetEffectByName("Assassination", Ships.EffectManager.EffectHolder.Enemy);
        foreach (Ships.Enemy e in Combat.Manager.enemyFormationView.enemies)
        {
            e.StartCoroutine(CheckEnemy(e));
        }
    }

    private void AddCheck(PoolEnemyVO obj)
    {
        // Enemies created after OnStart only get their isolation check through this handler.
        obj.newGameObject.GetComponent<Ships.Enemy>().StartCoroutine(CheckEnemy(obj.newGameObject.GetComponent<Ships.Enemy>()));
    }

    private IEnumerator CheckEnemy(Ships.Enemy enemy)
    {
        BoxCollider2D col = enemy.GetComponent<BoxCollider2D>();
        // Clears any listener and effect left on this enemy by an earlier run, so the loop always
        // starts with the enemy unmarked.
        enemy.TakeDamageSignal.RemoveListener(AdditionalDamage);
        if (assassination.currentEffects.ContainsKey(enemy))
        {
            assassination.currentEffects[enemy].StopEffect();
            assassination.currentEffects.Remove(enemy);
        }
        // Polls once per second until the enemy object is deactivated.
        while (enemy.gameObject.activeSelf)
        {
            yield return new WaitForSeconds(1);
            // While the collider is disabled, damage cannot trigger the assassination.
            if (col.enabled == false)
            {
                enemy.TakeDamageSignal.RemoveListener(AdditionalDamage);
            }
            else
            {
                bool noNearby = true;
                // The box is the collider size plus 2 units on each axis, which is 1 unit of
                // margin per side; for a 1x1 collider the box is 3x3 around the enemy's position.
                // A zero direction makes the cast a plain overlap test.
                RaycastHit2D[] hits = Physics2D.BoxCastAll(enemy.transform.position, col.size + Vector2.one * 2, 0, Vector2.zero);
                foreach (RaycastHit2D hit in hits)
                {
                    Ships.Enemy nearbyEnemy = hit.transform.GetComponent<Ships.Enemy>();
                    // The enemy's own collider is among the hits, so it is skipped; any other
                    // enemy inside the box removes the mark.
                    if (nearbyEnemy && nearbyEnemy != enemy)
                    {
                        noNearby = false;
                        enemy.TakeDamageSignal.RemoveListener(AdditionalDamage);
                        if (assassination.currentEffects.ContainsKey(enemy))
                        {
                            assassination.currentEffects[enemy].StopEffect();
                            assassination.currentEffects.Remove(enemy);
                        }
                        break;
                    }
                }

                // The ContainsKey test stops a duplicate Dictionary.Add, which would throw, and
                // stops the effect restarting every second while the enemy stays isolated.
                if (noNearby && !assassination.currentEffects.ContainsKey(enemy))
                {
                    Ships.Effect effect = new Ships.Effect(assassination.effectPrefab);
                    assassination.currentEffects.Add(enemy, effect);
                    assassination.currentEffects[enemy].StartEffect(enemy.transform.position, enemy.transform);
                    enemy.TakeDamageSignal.AddListener(AdditionalDamage);
                }
            }
        }
    }

    private void AdditionalDamage(TakeDamageVO takeDamageVO)
    {
        // Only damage whose taker is an Enemy triggers the assassination.
        if(takeDamageVO.taker != null && takeDamageVO.taker.GetComponent<Ships.Enemy>())
        {
            ExploseEnemy(takeDamageVO.taker.GetComponent<Ships.Enemy>());
        }
    }

    private void ExploseEnemy(Ships.Enemy enemy)
    {
        enemy.TakeDamageSignal.RemoveListener(AdditionalDamage);
        // The indexer needs an entry; the listener is only added together with the entry, so one
        // exists whenever this runs.
        assassination.currentEffects[enemy].StopEffect();
        assassination.currentEffects.Remove(enemy);
        if (!enemy.GetComponent<BossView>())
        {
            Combat.Manager.enemyFormationView.exploseEnemy.Invoke(enemy);
        }
        else
        {
            // A boss loses 15% of its maximum health, for example 300 out of 2000. The mark is
            // used up, and the next isolated poll marks it again.
            Combat.Manager.enemyFormationView.TakeDamage(assassination.ship.gameObject,enemy.gameObject, enemy.GetComponent<Ships.HealthPoint>().maxHeathPoints * 0.15f);
        }
    }
}
