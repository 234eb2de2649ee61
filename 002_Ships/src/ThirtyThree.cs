/*
 * Equipment view exposing a Ship reference; RequireComponent makes Unity attach
 * Roguelite33EquipmentMediator.
 */
using Mgl;
using UnityEngine;
using Ships;

[RequireComponent(typeof(Roguelite33EquipmentMediator))]
public class ThirtyThree : RogueliteEquipmentView
{
    public Ship ship;

}
