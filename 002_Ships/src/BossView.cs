/*
 * Enemy with a flag that stays true until a non-Iconoclast hit lands.
 */
using UnityEngine;
using Ships;
using RoleSystem;
using static Ships.EnemyMovement;
using Settings;

public class BossView : Enemy
{
    public bool isTakeDamageOnlyIconoclast = true;
}
