using UnityEngine;
using Ships;
using RoleSystem;
using Ships.EnemyMovement;
using Settings;

/// <summary>
/// Marker type the Empress mediators look up.
/// </summary>
public class EmpressView : BossView
{

}
