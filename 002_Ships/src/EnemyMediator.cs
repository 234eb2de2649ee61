/*
 * Registers this object's plain Ships.Enemy component with the shared damage and reuse handling.
 */
using UnityEngine;

public class EnemyMediator : BaseEnemyMediator
{
    public override void OnRegister()
    {
        Ships.Enemy enemy = GetComponent<Ships.Enemy>();
        base.OnRegister();
        RegisterEnemy(enemy);
    }
}
