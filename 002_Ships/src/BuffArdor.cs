/*
 * Equipment view with no members; RequireComponent adds BuffArdorMediator alongside it.
 */
using UnityEngine;

[RequireComponent(typeof(BuffArdorMediator))]
public class BuffArdor : RogueliteEquipmentView
{
}
