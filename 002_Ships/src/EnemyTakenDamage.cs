/*
 * Ordered chain of damage handlers: Fire calls each one with the enemy and damage, and stops at
 * the first that returns true.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EnemyTakenDamage
{
    private readonly List<Func<GameObject, float, bool>> functions = new List<Func<GameObject, float, bool>>();
    
    /// <summary>
    /// Both operators change and return the same instance, so a += f adds f to that instance's
    /// list. Removal drops the first equal delegate.
    /// </summary>
    public static EnemyTakenDamage operator +(EnemyTakenDamage _class, Func<GameObject, float, bool> func)
    {
        _class.functions.Add(func);
        return _class;
    }
    public static EnemyTakenDamage operator -(EnemyTakenDamage _class, Func<GameObject, float, bool> func)
    {
        _class.functions.Remove(func);
        return _class;
    }
    
    
    

    public bool Fire(GameObject enemy, float damage)
    {
        // Iterating a snapshot lets handlers add or remove handlers during Fire. An empty chain
        // returns false.
        foreach (var func in functions.ToArray())
        {
            if (func(enemy, damage))
            {
                return true;
            }
        }
        return false;
    }
}
