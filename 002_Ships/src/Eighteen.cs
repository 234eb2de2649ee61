/*
 * Empty equipment view; Unity adds the required Roguelite18EquipmentMediator with it.
 */
using Ships;
using UnityEngine;

[RequireComponent(typeof(Roguelite18EquipmentMediator))]
public class Eighteen : RogueliteEquipmentView
{
}
