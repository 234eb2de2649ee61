/*
 * Empty equipment view; Unity adds the required Roguelite8EquipmentMediator with it.
 */
using RoleSystem;
using UnityEngine;

[RequireComponent(typeof(Roguelite8EquipmentMediator))]
public class Eight : RogueliteEquipmentView
{
}
