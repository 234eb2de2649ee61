/*
 * Empty equipment view; RequireComponent attaches Roguelite6EquipmentMediator, which holds its
 * behaviour.
 */
using RoleSystem;
using UnityEngine;

[RequireComponent(typeof(Roguelite6EquipmentMediator))]
public class Six : RogueliteEquipmentView
{
}
