/*
 * Equipment view with no members; RequireComponent adds BuffSplendorMediator alongside it.
 */
using UnityEngine;

[RequireComponent(typeof(BuffSplendorMediator))]
public class BuffSplendor : RogueliteEquipmentView
{
}
