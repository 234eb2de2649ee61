/*
 * Enemy subclass declaring no members; it behaves exactly as Enemy does.
 */
using UnityEngine;
using Ships;
using RoleSystem;
using static Ships.EnemyMovement;
using Settings;

public class HangedManView : Enemy
{

}
