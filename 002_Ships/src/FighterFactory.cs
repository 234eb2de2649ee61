/*
 * Adds and removes throne components by enum name. On first use it collects, by reflection, every
 * concrete subclass of Throne in Throne's assembly, keyed by simple type name, and a FighterNames
 * value must match that name to be found.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Collections.Generic;
using Thrones;
using UnityEngine;
using Ships;

public static class FighterFactory
{
    private static Dictionary<string, Type> fighterByName;

    private static bool isInitialized
    {
        get { return fighterByName != null; }
    }

    private static void InitializeFactory()
    {
        if (isInitialized)
            return;

        var shipTypes = Assembly.GetAssembly(typeof(Throne)).GetTypes().Where(myType =>
            myType.IsClass && !myType.IsAbstract && myType.IsSubclassOf(typeof(Throne)));

        fighterByName = new Dictionary<string, Type>();

        foreach (var shipType in shipTypes)
        {
            // Add throws if two such classes share a simple name.
            fighterByName.Add(shipType.Name, shipType);
        }
    }

    public static Throne AddFighter(FighterNames fighterName, Ship ship)
    {
        Throne fighter = null;

        InitializeFactory();

        // Unknown names return null, and an existing component of the type is returned instead of
        // adding a second one.
        if (fighterByName.ContainsKey(fighterName.ToString()))
        {
            var type = fighterByName[fighterName.ToString()];
            fighter = ship.gameObject.GetComponent(type) as Throne;
            if (fighter)
            {
                return fighter;
            }

            fighter = ship.gameObject.AddComponent(type) as Throne;
        }

        return fighter;
    }

    /// <summary>
    /// Removes the fighter component from the ship's gameobject
    /// </summary>
    public static void RemoveFighter(FighterNames fighterName, Ship ship)
    {
        Throne fighter = null;
        // Only the ship's current fighter is removed, and only when its type name equals the given
        // name; otherwise nothing happens.
        if (ship.fighter && ship.fighter.GetType().Name == fighterName.ToString())
        {
            fighter = ship.fighter;
        }

        if (fighter)
        {
            UnityEngine.Object.Destroy(fighter);
        }
    }

}
