/*
 * Hooks TakeDamageSignal on every formation enemy, unlocks attacking and movement, and finishes
 * from OnTakeDamage once four distinct enemies have taken positive damage. The coroutine only does
 * the setup; completion comes from the callback.
 */
using System.Collections;
using static Combat;
using Ships;
using strange.extensions.pool.api;
using UnityEngine;

//Атакуем всех врагов
public class Tutorial2WaitPlayerAttackAllEnemyCommand : TutorialCommand
{
    private EnemyFormationView enemyFormation;

    private int needCount = 4;

    private int currentCount;
    private Ship ship;


    public override void Execute()
    {
        base.Execute();
        enemyFormation = FindObjectOfType<EnemyFormationView>();
        ship = FindObjectOfType<Ship>();
        // запускаем корутину
        StartCoroutine(ShowWheel());
    }

    IEnumerator ShowWheel()
    {
        yield return new WaitForEndOfFrame();

        foreach (var enemy in enemyFormation.enemies)
        {
            enemy.TakeDamageSignal.AddListener(OnTakeDamage);
        }

        ship.blockAttackController = false;

        ship.blockMovementController = false;
    }

    private void OnTakeDamage(TakeDamageVO vo)
    {
        // Zero damage is ignored; on a real hit the listener is removed from that enemy, so each
        // enemy adds at most one to currentCount.
        if (vo.damage > 0f)
        {
            vo.taker.GetComponent<Ships.Enemy>().TakeDamageSignal.RemoveListener(OnTakeDamage);
            currentCount++;
        }

        if (currentCount >= needCount)
        {
            EndUseCommandSignal.Dispatch(this);

            // Destroy takes effect at the end of the frame, so the two lock lines after it still
            // run.
            Object.Destroy(this);
            ship.blockAttackController = true;

            ship.blockMovementController = true;
        }
    }
}
