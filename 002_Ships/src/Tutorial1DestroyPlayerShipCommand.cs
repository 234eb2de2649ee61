/*
 * Tutorial step that, after two seconds, sets each enemy found at Execute to 1000 weapon base
 * damage and fires once. It then reports completion right away, without waiting for a hit.
 */
using System.Collections;
using static Common;
using Ships;
using UnityEngine;

public class Tutorial1DestroyPlayerShipCommand : TutorialCommand
{
    private Enemy[] enemies;
    
    public override void Execute()
    {
        base.Execute();
        enemies = FindObjectsOfType<Enemy>();

        StartCoroutine(AttackEnemy());
    }

    private IEnumerator AttackEnemy()
    {
        yield return new WaitForSeconds(2f);
        foreach (var enemy in enemies)
        {
            enemy.weapon.baseDamage = 1000;
            enemy.weapon.FireSignal.Dispatch();
        }

        EndUseCommandSignal.Dispatch(this);
        Destroy(this);
    }
}
