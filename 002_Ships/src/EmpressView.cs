/*
 * Boss view type adding no members beyond those of BossView.
 */
using UnityEngine;
using Ships;
using RoleSystem;
using static Ships.EnemyMovement;
using Settings;

public class EmpressView : BossView
{

}
