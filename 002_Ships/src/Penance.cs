/*
 * Holds the Penance soul's state, which its mediator fills in and uses; adding this component also
 * adds PenanceMediator.
 */
using System.Collections.Generic;
using RoleSystem;
using Ships;
using Souls;
using UnityEngine;

[RequireComponent(typeof(PenanceMediator))]
public class Penance : Soul
{
	public GameObject alterDebuffEffect;
	public float debuffTime;
	/// <summary>
	/// Maps each debuffed enemy to the coroutine that ends its debuff.
	/// </summary>
	public Dictionary<Enemy, Coroutine> debuffedShips;
	public LayerMask enemyMask;
	public GameObject hitEffect;
	public SoulsSettings.PenanceSettings settings;
	public SimpleStatMultilier statChanger;
}
