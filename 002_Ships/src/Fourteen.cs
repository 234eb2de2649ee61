/*
 * Empty equipment view; Unity adds the required Roguelite14EquipmentMediator with it.
 */
using UnityEngine;

[RequireComponent(typeof(Roguelite14EquipmentMediator))]
public class Fourteen : RogueliteEquipmentView
{
}
