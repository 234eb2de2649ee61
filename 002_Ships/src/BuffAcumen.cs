/*
 * Equipment view with no members; RequireComponent adds BuffAcumenMediator alongside it.
 */
using UnityEngine;

[RequireComponent(typeof(BuffAcumenMediator))]
public class BuffAcumen : RogueliteEquipmentView
{
}
