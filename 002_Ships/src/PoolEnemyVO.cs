/*
 * Pool request for spawning an enemy, adding the enemy prefab, a purple-ship chance, an optional
 * post-spawn action and optional speed, damage, health and attack-speed modifiers to the base
 * request. Both constructors pass the prefab's gameObject to the base with three arguments, which
 * resolves to the overload with parent null and count 1. They differ only in that the second sets
 * color; the first leaves it EnemyColor.Null. Handlers of CreateEnemySignal read the spawned
 * instance from the inherited newGameObject field.
 */
using System;
using RoleSystem;
using Ships;
using UnityEngine;

public class PoolEnemyVO : PoolObjectVO
{
    public Enemy enemyPrefab;
    
    public Action<Enemy> additionalAction;
    public EnemyMovement.ISpeedModifier speedChanger;
    public IStatChanger damageChanger;
    public IStatChanger healthChanger;
    public IStatChanger attackSpeed;
    public int chancePurpleShip;
    public EnemyColor color = EnemyColor.Null;
    public PoolEnemyVO(Enemy en, Vector3 pos, Quaternion rot, int chancePurple, Action<Enemy> action = null, EnemyMovement.ISpeedModifier speed = null, IStatChanger dam = null, IStatChanger health = null, IStatChanger attackSpeed = null)
        : base(en.gameObject, pos, rot)
    {
        enemyPrefab = en;
        additionalAction = action;
        speedChanger = speed;
        damageChanger = dam;
        healthChanger = health;
        chancePurpleShip = chancePurple;
        this.attackSpeed = attackSpeed;
    }
    
    public PoolEnemyVO(Enemy en, Vector3 pos, Quaternion rot, int chancePurple, EnemyColor enemyColor, Action<Enemy> action = null, EnemyMovement.ISpeedModifier speed = null, IStatChanger dam = null, IStatChanger health = null, IStatChanger attackSpeed = null)
        : base(en.gameObject, pos, rot)
    {
        enemyPrefab = en;
        additionalAction = action;
        speedChanger = speed;
        damageChanger = dam;
        healthChanger = health;
        chancePurpleShip = chancePurple;
        color = enemyColor;
        this.attackSpeed = attackSpeed;
    }
}
