/*
 * Empty equipment view; RequireComponent attaches Roguelite7EquipmentMediator, which holds its
 * behaviour.
 */
using Ships;
using UnityEngine;

[RequireComponent(typeof(Roguelite7EquipmentMediator))]
public class Seven : RogueliteEquipmentView
{
}
