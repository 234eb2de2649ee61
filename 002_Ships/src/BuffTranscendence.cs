/*
 * Equipment view with no members; RequireComponent adds BuffTranscendenceMediator alongside it.
 */
using UnityEngine;

[RequireComponent(typeof(BuffTranscendenceMediator))]
public class BuffTranscendence : RogueliteEquipmentView
{
}
