/*
 * Tutorial step that, after two seconds, makes every enemy found at Execute fire once with zero
 * base damage. It then waits until any enemy projectile touches the player ship before signaling
 * completion and removing itself.
 */
using System.Collections;
using static Common;
using Ships;
using UnityEngine;

public class Tutorial1EnemyAttackCommand : TutorialCommand
{
    private Enemy[] enemies;
    private Ship ship;

    private bool isCollisionProjectileEnter;
    
    public override void Execute()
    {
        base.Execute();
        enemies = FindObjectsOfType<Enemy>();
        ship = FindObjectOfType<Ship>();

        StartCoroutine(AttackEnemy());
    }

    private IEnumerator AttackEnemy()
    {
        yield return new WaitForSeconds(2f);
        foreach (var enemy in enemies)
        {
            enemy.weapon.baseDamage = 0;
            enemy.weapon.FireSignal.Dispatch();
        }
        
        // The listener is added only after the shots are fired, and the flag is only ever set to
        // true, so the first projectile contact ends the step.
        ship.CollisionTriggerEnterEnemyProjectileSignal.AddListener(OnProjectileCollision);
        yield return new WaitWhile(() => !isCollisionProjectileEnter);

        EndUseCommandSignal.Dispatch(this);
        Destroy(this);
    }

    private void OnProjectileCollision(Collider2D obj)
    {
        isCollisionProjectileEnter = true;
    }
}
