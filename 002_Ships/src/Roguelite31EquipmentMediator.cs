using System;
using System.Linq;
using Ships;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// Hits two different random enemies. Bosses lose 20% of their max health, and other enemies
/// explode outright.
/// </summary>
public class Roguelite31EquipmentMediator : Mediator
{
    private ThirtyOne view;
    

    private void Start()
    {
        SetComponent(
            ref view
        );
        view.ActivateSignal.AddListener(OnActivate);
        view.isSetUp = true;
    }

    private void OnActivate()
    {

        if (Combat.Manager.enemyFormationView.enemies.Count == 0) return;
        var count = GetCount();
        // With a single enemy in the formation, both indices are the same and it is hit once.
        var ship = Combat.Manager.enemyFormationView.enemies[count.Item1];
        var ship2 = Combat.Manager.enemyFormationView.enemies[count.Item2];
        if (ship.GetComponent<BossView>())
        {
            // Example: a boss with 1000 max health takes 200 damage. The last argument is passed
            // as true.
            ship.TakeDamage(new TakeDamageVO(null, ship.gameObject, ship.GetComponent<HealthPoint>().maxHeathPoints * 0.2f, true));
        }
        else
        {
            Combat.Manager.enemyFormationView.exploseEnemy.Invoke(ship);
        }

        if (ship2 == ship) return;
        if (ship2.GetComponent<BossView>())
        {
            ship2.TakeDamage(new TakeDamageVO(null, ship2.gameObject, ship2.GetComponent<HealthPoint>().maxHeathPoints * 0.2f, true));
        }
        else
        {
            Combat.Manager.enemyFormationView.exploseEnemy.Invoke(ship2);
        }
    }

    /// <summary>
    /// Returns two distinct indices when there are at least two enemies. Random.Range with int
    /// bounds excludes the upper bound, so both indices are valid.
    /// </summary>
    private (int, int) GetCount()
    {
        var firstRandom = Random.Range(0, Combat.Manager.enemyFormationView.enemies.Count);
        var secondRandom = firstRandom;
        while (firstRandom == secondRandom && Combat.Manager.enemyFormationView.enemies.Count > 1)
        {
            secondRandom = Random.Range(0, Combat.Manager.enemyFormationView.enemies.Count);
        }
        var result = (firstRandom, secondRandom);
        return result;
    }
}
