/*
 * Data-only asset holding solar wind tuning values and a list of named weather condition settings,
 * with no behaviour of its own.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu]
public class WeatherConditionData : ScriptableObject
{
    public SolarWindSettings solarWind;
    public List<WeatherConditionSettings> data = new List<WeatherConditionSettings>();
}


[System.Serializable]
public class WeatherConditionSettings
{
    public string name;
}

[System.Serializable]
public class SolarWindSettings
{
    public float enemyDamageIncreaser;
    public float enemySpeedIncreaser;
    public float timeToWin;
}
