/*
 * Names the point types; Null is value 0, the default of unset fields.
 */
using UnityEngine;


public enum RoguelitePointType
{
    Null,
    Standart,
    StandartAndWeatherConditions,
    Portal,
    Resources,
    Event,
    Boss,
    Elite,
    EliteAndWeatherConditions,
    Start,
    EmptyPoint
}
