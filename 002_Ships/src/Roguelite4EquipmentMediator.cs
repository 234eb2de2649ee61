using Ships;
using UnityEngine;

/// <summary>
/// Deals 100 damage to an enemy every time it gets a new crystal.
/// </summary>
public class Roguelite4EquipmentMediator : Mediator
{
    private Four view;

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
        enemy.SetNewCrystalSignal.AddListener(color => Damage(enemy));
    }

    private void Damage(Enemy enemy)
    {
        enemy.TakeDamage(new TakeDamageVO(null, enemy.gameObject, 100));
    }

    private void OnActivate()
    {
        foreach (var enemy in Combat.Manager.enemyFormationView.enemies)
        {
            enemy.SetNewCrystalSignal.AddListener(color => Damage(enemy));
        }
        // Subscribed on activation, after the loop, so enemies spawned later get the listener
        // and no enemy gets it twice.
        Combat.CreateEnemySignal.AddListener(OnCreateEnemy);
    }
}
