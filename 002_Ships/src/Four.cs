/*
 * Empty equipment view; Unity adds the required Roguelite4EquipmentMediator with it.
 */
using Ships;
using UnityEngine;

[RequireComponent(typeof(Roguelite4EquipmentMediator))]
public class Four : RogueliteEquipmentView
{
}
