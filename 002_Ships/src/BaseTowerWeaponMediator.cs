/*
 * Drives an enemy that drops other enemies of its formation down to a set height and blows itself
 * up when the player comes close. Register caches the formation, the player mask, the teleport
 * effect and the target height, then starts CheckForPlayerShip. Every 0.1 seconds that coroutine
 * probes playerCheckRadius; when it finds a Ship, it sends special damage to the player, plays the
 * self-destruct effect and asks the formation to explode this enemy. Fire plays the optional
 * animation and calls Shoot, which relocates random enemies that are still above
 * lowerBorderForTeleportSearch.
 */
using RoleSystem;
using System.Collections;
using System.Collections.Generic;
using Ships;
using UnityEngine;
using VinomaEngine;
using Weapons;

public class BaseTowerWeaponMediator : BaseWeaponMediator
{
    protected TowerWeaponView towerWeaponView;

    public virtual void registerWeapon()
    {
        base.registerWeapon(towerWeaponView);
    }

    protected override void Register()
    {
        base.Register();
        towerWeaponView._settings = view._settings as Settings.DroneSettings.EfreetSettings;

        towerWeaponView.formation = FindObjectOfType<EnemyFormationView>();
        // For example, bottomLeft.y of -5 and newYPosInPercents of 0.3 give -5 × 0.3 × 2 = -3.
        towerWeaponView.teleportedYPos = GameManager.instance.bottomLeft.y * towerWeaponView._settings.newYPosInPercents * 2;
        towerWeaponView.playerMask = LayerMask.GetMask("Player");
        // Expects the teleport effect on child index 1.
        towerWeaponView.efreetTeleport = transform.GetChild(1).gameObject;

        StartCoroutine(CheckForPlayerShip());
    }

    public override void AdditionalAction(GameObject ship)
    {
    }

    public override EnemyProjectile Shoot(float damageModifier)
    {
        // Stays true when no enemy is above the border, and in that case nothing is teleported.
        bool isDone = true;
        foreach (var enemy in towerWeaponView.formation.enemies)
        {
            if (enemy.transform.position.y > towerWeaponView._settings.lowerBorderForTeleportSearch)
            {
                isDone = false;
                break;
            }
        }

        if (!isDone)
        {
            // Teleport writes isDone through the captured local. The loop therefore stops once a
            // call reports success, or after as many attempts as there are enemies.
            System.Action<Enemy> teleport = (Enemy en) => { Teleport(en, out isDone); };

            for (int i = 0; i < towerWeaponView.formation.enemies.Count; i++)
            {
                if (isDone)
                {
                    break;
                }
                
                towerWeaponView.formation.ApplyActionToRandomEnemy(1, teleport);
            }
        }
        return null;
    }

    private void Teleport(Enemy enemy, out bool isDone)
    {
        // Rejects enemies already below the border, bosses, and hermits whose health is disabled;
        // the caller then tries another random enemy.
        if (enemy.transform.position.y < towerWeaponView._settings.lowerBorderForTeleportSearch || 
            enemy.GetComponent<BossView>() ||
            (enemy.GetComponent<HermitView>() && !enemy.GetComponent<HealthPoint>().enabled))
        {
            isDone = false;
            return;
        }
        // Only y changes, so the enemy keeps its column.
        Vector3 newPos = enemy.transform.position;
        newPos.y = towerWeaponView.teleportedYPos;
        Effect towerEffect = new Effect(towerWeaponView.efreetTeleport);
        towerEffect.StartEffect(newPos).SetActive(true);
        towerWeaponView.sfxManager.PlaySound(towerWeaponView.sfxManager.enemiesSpecial.teleport);
        enemy.transform.position = newPos;
        isDone = true;
    }
    

    private IEnumerator CheckForPlayerShip()
    {
        while (true)
        {
            RaycastHit2D raycast = Physics2D.CircleCast(transform.position, towerWeaponView._settings.playerCheckRadius,
                Vector2.zero, 0, towerWeaponView.playerMask);
            // Reacts only when something on the Player layer carries a Ship component.
            if (raycast && raycast.transform.GetComponent<Ship>())
            {
                TakeDamageVO takeDamageVO = new TakeDamageVO(view.gameObject, (raycast.transform).gameObject,
                    towerWeaponView._settings.damageWhenChecked, EffectManager.EffectHolder.Enemy, towerWeaponView._settings.ignoreArmor);
                Combat.Manager.damageManager.playerTakenSpecialDamageSignal.Dispatch(takeDamageVO);
                new Effect(Combat.Manager._settings.effectManager.manager.GetEffectByName("EfreetSelfDestruct", EffectManager.EffectHolder.Enemy)).StartEffect(transform.position);
                towerWeaponView.sfxManager.PlaySound(towerWeaponView.sfxManager.enemiesSpecial.efreetSelfDestruct);
                towerWeaponView.formation.exploseEnemy(GetComponent<Enemy>());
            }
            // The probe repeats every 0.1 seconds for as long as the coroutine runs.
            yield return new WaitForSeconds(0.1f);
        }
    }
    protected override IEnumerator Fire()
    {
        if (towerWeaponView.Anim != null)
            yield return towerWeaponView.StartCoroutine(FireAnimation(0.4f));
            
        Shoot(towerWeaponView.roleSystem.GetStat(RoleSystemInstance.CalculatedStats.Damage));
        yield return null;
    }
}
