/*
 * After activation, adds up the cost each time the ship's energy finishes decreasing. For each 700
 * collected, it sets a random enemy's crystal to purple.
 */
using Ships;
using UnityEngine;

public class Roguelite21EquipmentMediator : Mediator
{
    private TwentyOne view;

    private void Start()
    {
        SetComponent(ref view);
        view.ActivateSignal.AddListener(OnActivate);
        view.isSetUp = true;
    }

    private void OnActivate()
    {
        view.energy = GetComponent<Energy>();
        view.energy.EndDecreaseEnergySignal.AddListener(OnEndDecreaseEnergy);
    }

    private void OnEndDecreaseEnergy(float cost)
    {
        view.energyCount += cost;
        // At most one conversion per call: with 650 stored, a cost of 800 gives 1450, then 750
        // after subtracting 700, and the surplus waits for the next call. With no enemies the
        // total keeps growing.
        if (view.energyCount >= 700 && Combat.Manager.enemyFormationView.enemies.Count > 0)
        {
            view.energyCount -= 700;
            // The integer Random.Range excludes its upper bound, so the index is always valid for
            // the enemy list.
            var indexOfPurpleEnemy = Random.Range(0, Combat.Manager.enemyFormationView.enemies.Count);
            Combat.Manager.enemyFormationView.enemies[indexOfPurpleEnemy].setNewCrystal(global::EnemyColor.purple);
        }
        Debug.Log(view.energyCount);
    }
}
