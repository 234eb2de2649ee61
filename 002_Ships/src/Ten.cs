/*
 * Equipment view with no members of its own; RequireComponent makes Unity attach
 * Roguelite10EquipmentMediator.
 */
using Mgl;
using UnityEngine;
using Ships;

[RequireComponent(typeof(Roguelite10EquipmentMediator))]
public class Ten : RogueliteEquipmentView
{
}
