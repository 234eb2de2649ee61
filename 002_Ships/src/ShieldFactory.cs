/*
 * Finds dominion components by name and adds or removes them on a ship. On first use it scans the
 * assembly defining Dominion for every concrete subclass and maps each short class name to its
 * type. A ShieldNames value is matched through ToString, so an enum member works only when its
 * name equals a class name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Ships;

public static class ShieldFactory
{
    private static Dictionary<string, Type> shieldByName;

    static bool isInitialized
    {
        get { return shieldByName != null; }
    }

    /// <summary>
    /// Builds the map once; short class names must be unique, since Add throws on a repeated key.
    /// </summary>
    static void InitializeFactory()
    {
        if (isInitialized)
        {
            return;
        }

        var types = Assembly.GetAssembly(typeof(Dominions.Dominion)).GetTypes()
            .Where(myType => myType.IsClass && !myType.IsAbstract && myType.IsSubclassOf(typeof(Dominions.Dominion)));
        shieldByName = new Dictionary<string, Type>();
        foreach (Type type in types)
        {
            shieldByName.Add(type.Name, type);
        }
    }

    /// <summary>
    /// Returns the ship's existing component of that type, adds one when it is missing, or returns
    /// null when the name matches no type.
    /// </summary>
    public static Dominions.Dominion AddShield(ShieldNames shieldName, Ship ship)
    {
        Dominions.Dominion shield = null;
        InitializeFactory();
        if (shieldByName.ContainsKey(shieldName.ToString()))
        {
            Type shieldType = shieldByName[shieldName.ToString()];
            shield = ship.gameObject.GetComponent(shieldType) as Dominions.Dominion;
            if (shield)
            {
                return shield;
            }
            else
            {
                return ship.gameObject.AddComponent(shieldType) as Dominions.Dominion;
            }
        }

        return shield;
    }

    /// <summary>
    /// Does nothing when the name is unknown or the ship lacks that component.
    /// </summary>
    public static void RemoveShield(ShieldNames shieldName, Ship ship)
    {
        Dominions.Dominion shield = null;
        InitializeFactory();
        if (shieldByName.ContainsKey(shieldName.ToString()))
        {
            Type shieldType = shieldByName[shieldName.ToString()];
            shield = ship.gameObject.GetComponent(shieldType) as Dominions.Dominion;
        }

        if (shield)
        {
            MonoBehaviour.Destroy(shield);
        }
    }
}
