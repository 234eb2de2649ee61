/*
 * Enemy that exposes a drones ship reference and an effect object.
 */
using UnityEngine;
using Ships;
using RoleSystem;
using static Ships.EnemyMovement;
using Settings;

public class KnaveView : Enemy
{
    public DronesShip drones;
    public GameObject effect;
}
