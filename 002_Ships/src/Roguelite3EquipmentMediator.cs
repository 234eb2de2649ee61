/*
 * Weakens enemies. On activation, each enemy already in the formation gets a Damage changer of
 * minus RedBuffMultiplier with its flag true, plus a speed modifier that subtracts half its speed.
 * The same happens for each enemy announced later through CreateEnemySignal. AddDamage runs its
 * work as a coroutine on this mediator, because an enemy's RoleSystemInstance may not exist yet.
 */
using System.Collections;
using System.Collections.Generic;
using RoleSystem;
using Ships;
using UnityEngine;

public class Roguelite3EquipmentMediator : Mediator
{
    private Three view;

    private void Start()
    {
        SetComponent(
            ref view
        );
        view.ActivateSignal.AddListener(OnActivate);
        view.isSetUp = true;
    }

    private void OnCreateEnemy(PoolEnemyVO obj)
    {
        var enemy = obj.newGameObject.GetComponent<Enemy>();
        AddDamage(enemy);
        RemoveSpeed(enemy);
    }

    private void OnActivate()
    {
        foreach (var enemy in Combat.Manager.enemyFormationView.enemies)
        {
            AddDamage(enemy);
            RemoveSpeed(enemy);
        }
        // Subscribed on activation, after the loop, so no enemy is debuffed twice.
        Combat.CreateEnemySignal.AddListener(OnCreateEnemy);
    }

    private void AddDamage(Enemy enemy)
    {
        // The coroutine belongs to this mediator, so destroying the mediator ends any pending
        // waits.
        StartCoroutine(AddDamageRoutine());

        IEnumerator AddDamageRoutine()
        {
            var enemyRoleSystem = enemy.GetComponent<RoleSystem.RoleSystemInstance>();
            // Checked once before the loop; if the component is already there, the changer is
            // added with no wait, otherwise it polls every half second.
            while (enemyRoleSystem == null)
            {
                enemyRoleSystem = enemy.GetComponent<RoleSystem.RoleSystemInstance>();
                yield return new WaitForSeconds(0.5f);
            }

            IStatChanger statChanger = new StatChanger(-IdentifyBuffsSettings.instance.RedBuffMultiplier, true);
            enemyRoleSystem.ShipStats[RoleSystem.RoleSystemInstance.CalculatedStats.Damage.ToString()].AddChanger(statChanger);
        }
    }
    private void RemoveSpeed(Enemy enemy)
    {
        var enemyMovement = enemy.GetComponent<EnemyMovement>();
        // Enemies without EnemyMovement still lose damage but are not slowed.
        if (enemyMovement == null) return;
        // Uses speedValue at this moment: speedValue 4 gives an additive modifier of -2.
        enemyMovement.AddSpeedModifier(new EnemyMovement.AdditiveSpeedModifier(-(enemyMovement.speedValue * 0.5f)));
    }
}
