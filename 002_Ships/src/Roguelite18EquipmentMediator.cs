/*
 * On activation, subscribes to the take-damage signal of every enemy in the formation and of each
 * enemy created later. A hit on an enemy whose fire modes lack simple fire gets 50 more damage.
 */
using UnityEngine;

public class Roguelite18EquipmentMediator : Mediator
{
    private Eighteen view;

    private void Start()
    {
        SetComponent(ref view);
        view.ActivateSignal.AddListener(OnActivate);
        view.isSetUp = true;
    }

    private void OnCreateEnemy(PoolEnemyVO obj)
    {
        obj.newGameObject.GetComponent<Ships.Enemy>().TakeDamageSignal.AddListener(Damage);
    }

    private void Damage(TakeDamageVO takeDamageVO)
    {
        // A bit-mask test: the bonus applies when the CanSimpleFire bit is clear in CanFire's
        // result, whatever the other bits are.
        if ((takeDamageVO.taker.GetComponent<Ships.Enemy>().CanFire() & Ships.Enemy.FireModes.CanSimpleFire) != Ships.Enemy.FireModes.CanSimpleFire)
        {
            // Raises the damage on the passed object itself, so code reading that object after
            // this handler sees the larger value.
            takeDamageVO.damage += 50;
        }
    }

    private void OnActivate()
    {
        foreach(var enemy in Combat.Manager.enemyFormationView.enemies)
        {
            enemy.TakeDamageSignal.AddListener(Damage);
        }
        // Subscribed on activation, after the loop, so enemies created later are covered and no
        // enemy gets the handler twice.
        Combat.CreateEnemySignal.AddListener(OnCreateEnemy);
    }
}
