/*
 * Equipment view holding an Energy reference and a float amount; RequireComponent makes Unity
 * attach Roguelite21EquipmentMediator.
 */
using Mgl;
using UnityEngine;
using Ships;

[RequireComponent(typeof(Roguelite21EquipmentMediator))]
public class
    TwentyOne : RogueliteEquipmentView
{
    public Energy energy;
    public float energyCount;

}
