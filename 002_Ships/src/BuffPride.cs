/*
 * Equipment view with no members; RequireComponent adds BuffPrideMediator alongside it.
 */
using UnityEngine;

[RequireComponent(typeof(BuffPrideMediator))]
public class BuffPride : RogueliteEquipmentView
{
}
