/*
 * Empty equipment view; RequireComponent attaches Roguelite9EquipmentMediator, which holds its
 * behaviour.
 */
using UnityEngine;

[RequireComponent(typeof(Roguelite9EquipmentMediator))]
public class Nine : RogueliteEquipmentView
{
}
