/*
 * Tutorial helpers for enemies: CreateEnemy plays the SpawnEnemy effect at a position and
 * dispatches a spawn request for an enemy of the given color there, using the given transform's
 * rotation. SetEnemy moves an existing enemy locally and sets its crystal color.
 */
using Ships;
using UnityEngine;

public class TutorialUtility
{
    public static void CreateEnemy(EffectManager effectManager, EnemyFormationView enemyFormation, Enemy prefab,
        Transform transform, Vector3 pos, EnemyColor color)
    {
        var effect = new Effect(effectManager.manager.GetEffectByName("SpawnEnemy",
            EffectManager.EffectHolder.Enemy));
        effect.StartEffect(pos, 0, null);
        var poolEnemyVO = new PoolEnemyVO(prefab, pos, transform.rotation, 0, color, delegate { });
        Combat.CreateEnemySignal.Dispatch(poolEnemyVO);
    }

    public static void SetEnemy(Enemy enemy, Vector3 pos, EnemyColor color)
    {
        enemy.transform.localPosition = pos;
        enemy.setNewCrystal(color);
    }
}
