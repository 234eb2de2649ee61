/*
 * Equipment view with no members; RequireComponent adds BuffArmorMediator alongside it.
 */
using UnityEngine;

[RequireComponent(typeof(BuffArmorMediator))]
public class BuffArmor : RogueliteEquipmentView
{
}
