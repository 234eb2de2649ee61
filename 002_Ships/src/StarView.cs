/*
 * Enemy subclass with no members; all behaviour comes from Ships.Enemy.
 */
using UnityEngine;

public class StarView : Ships.Enemy
{
    
}
