/*
 * Equipment view with no members; RequireComponent adds BuffAllStatsMediator alongside it.
 */
using UnityEngine;

[RequireComponent(typeof(BuffAllStatsMediator))]
public class BuffAllStats : RogueliteEquipmentView
{
}
