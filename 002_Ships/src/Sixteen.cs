/*
 * Equipment view with no members; RequireComponent adds Roguelite16EquipmentMediator alongside it.
 */
using UnityEngine;

[RequireComponent(typeof(Roguelite16EquipmentMediator))]
public class Sixteen : RogueliteEquipmentView
{
}
