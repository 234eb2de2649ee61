/*
 * Empty equipment view; Unity adds the required Roguelite11EquipmentMediator with it.
 */
using RoleSystem;
using UnityEngine;

[RequireComponent(typeof(Roguelite11EquipmentMediator))]
public class Eleven : RogueliteEquipmentView
{
}
