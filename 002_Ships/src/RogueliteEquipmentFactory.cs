/*
 * Maps RogueliteEquipmentName values to component types by matching the enum value's name to a
 * class name, then adds or removes that component on a ship. The map is built lazily, on first
 * use, by reflecting over the assembly of RogueliteEquipmentView for its concrete subclasses.
 * AddEquipment returns an existing component when the ship has one and adds one otherwise; a name
 * with no class gives null. RemoveEquipment destroys the component if present and does nothing
 * otherwise.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Ships;

/// <summary>
/// Фабрика строк, ниче сложного
/// </summary>
public static class RogueliteEquipmentFactory
{
    private static Dictionary<string, Type> equipmentByName;
    /// <summary>
    /// Initialization is marked only by the dictionary being non-null.
    /// </summary>
    private static bool isInitialized => equipmentByName != null;

    private static void InitializeFactory()
    {
        if (isInitialized)
            return;

        var enemyType = typeof(RogueliteEquipmentView);
        var types = Assembly.GetAssembly(typeof(RogueliteEquipmentView)).GetTypes()
            .Where(myType => myType.IsClass && !myType.IsAbstract && myType.IsSubclassOf(enemyType));

        equipmentByName = new Dictionary<string, Type>();
        foreach (var type in types)
        {
            // Keys are class names without namespace; two subclasses with the same name would make
            // Add throw ArgumentException.
            equipmentByName.Add(type.Name, type);
        }
    }

    public static RogueliteEquipmentView AddEquipment(RogueliteEquipmentName equipmentName, Ship ship)
    {
        RogueliteEquipmentView equipment = null;
        InitializeFactory();
        // The enum value Seven, for example, resolves to the class Seven.
        if (equipmentByName.ContainsKey(equipmentName.ToString()))
        {
            var type = equipmentByName[equipmentName.ToString()];
            equipment = (RogueliteEquipmentView) ship.GetComponent(type);
            // Unity's bool conversion is false for a missing or destroyed component.
            if (equipment)
                return equipment;

            return (RogueliteEquipmentView) ship.gameObject.AddComponent(type);
        }
        return equipment;
    }
    public static void RemoveEquipment(RogueliteEquipmentName equipmentName, Ship ship)
    {
        RogueliteEquipmentView equipment = null;
        InitializeFactory();
        if (equipmentByName.ContainsKey(equipmentName.ToString()))
        {
            var type = equipmentByName[equipmentName.ToString()];
            equipment = (RogueliteEquipmentView) ship.gameObject.GetComponent(type);
        }

        if (equipment)
        {
            // Destroy takes effect at the end of the current frame, not immediately.
            UnityEngine.Object.Destroy(equipment);
        }
    }
}
