/*
 * On first use, builds by reflection a map from class name to type for every concrete
 * WeatherCondition subclass in its assembly. It then adds the component whose class name matches a
 * WeatherConditions value's name to a given game object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class WeatherConditionFactory
{
    /// <summary>
    /// A null map means the map is not built yet.
    /// </summary>
    private static bool isInitialized => weatherConditionByName != null;

    static void InitializeFactory()
    {
        if (isInitialized)
        {
            return;
        }

        // IsSubclassOf excludes WeatherCondition itself.
        var abilityTypes =
            Assembly.GetAssembly(typeof(WeatherCondition)).GetTypes().Where(myType =>
                myType.IsClass && !myType.IsAbstract && myType.IsSubclassOf(typeof(WeatherCondition)));


        weatherConditionByName = new Dictionary<string, Type>();
        foreach (var type in abilityTypes)
        {
            // Add throws if two subclasses share a simple name, even in different namespaces.
            weatherConditionByName.Add(type.Name, type);
        }
    }

    private static Dictionary<string, Type> weatherConditionByName;
    
    internal static IEnumerable<string> GetWeatherConditionNames()
    {
        InitializeFactory();
        return weatherConditionByName.Keys;
    }

    public static WeatherCondition AddWeatherCondition(WeatherConditions weatherConditionName, GameObject obj)
    {
        WeatherCondition ability = null;
        InitializeFactory();

        // The enum name must equal a class name exactly, for example SolarWind; with no match,
        // null is returned.
        if (weatherConditionByName.ContainsKey(weatherConditionName.ToString()))
        {
            Type type = weatherConditionByName[weatherConditionName.ToString()];
            // Activate is not called here.
            ability = (WeatherCondition)obj.AddComponent(type);
        }

        return ability;
    }
}
