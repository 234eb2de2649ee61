/*
 * Adds and removes Power components by an enum name. On first use, it reflects over the assembly
 * that holds Power and maps the simple type name of each concrete Power subclass to its Type.
 * AddGun first returns the ship's firstGun or secondGun if either already has that type name, so a
 * gun is not added twice. Otherwise it adds the mapped component to obj, or returns null for an
 * unknown name. RemoveGun destroys the matching gun, taking secondGun when both match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Weapons;
using Ships;

public static class GunFactory
{
    /// <summary>
    /// Keyed by simple class name; it stays null until InitializeFactory runs.
    /// </summary>
    private static Dictionary<string, Type> gunByName;

    private static bool isInitialized
    {
        get { return gunByName != null; } 
    }

    private static void InitializeFactory()
    {
        if (isInitialized)
        {
            return;
        }
        
        var types = Assembly.GetAssembly(typeof(Power)).GetTypes().Where(myType => myType.IsClass && !myType.IsAbstract && myType.IsSubclassOf(typeof(Power)));
        gunByName = new Dictionary<string, Type>();

        foreach (var type in types) {
            // Add throws if two concrete Power subclasses share a simple name in different
            // namespaces.
            gunByName.Add(type.Name, type);
        }
    }

    public static Power AddGun(GunNames gunName, Ship ship, GameObject obj)
    {
        Power gun = null;
        
        InitializeFactory();
        
        if (ship.firstGun && ship.firstGun.GetType().Name == gunName.ToString())
        {
            return ship.firstGun;
        }

        if (ship.secondGun && ship.secondGun.GetType().Name == gunName.ToString())
        {
            return ship.secondGun;
        }
        
        if (gunByName.ContainsKey(gunName.ToString()))
        {
            Type tp = gunByName[gunName.ToString()];
            gun = obj.AddComponent(tp) as Power;
        }

        return gun;
    }

    public static void RemoveGun(GunNames gunName, Ship ship)
    {
        Power gun = null;
        
        if (ship.firstGun && ship.firstGun.GetType().Name == gunName.ToString())
        {
            gun = ship.firstGun;
        }

        if (ship.secondGun && ship.secondGun.GetType().Name == gunName.ToString())
        {
            gun = ship.secondGun;
        }

        if (gun)
        {
            // Only the Power component is removed, and Unity destroys it at the end of the frame.
            UnityEngine.Object.Destroy(gun);
        }
    }
}
