/*
 * Equipment view with no members; RequireComponent adds BuffPoiseMediator alongside it.
 */
using UnityEngine;

[RequireComponent(typeof(BuffPoiseMediator))]
public class BuffPoise : RogueliteEquipmentView
{
}
