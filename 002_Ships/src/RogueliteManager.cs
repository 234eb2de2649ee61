/*
 * Serializable save-data types for the roguelite map. RogueliteData holds the run's points, lines,
 * equipment, timed effects, experience, fuel and counters. Its helpers reset fuel by game mode,
 * look up lines and effects, add experience with level-ups and age the timed effects.
 * RoguelitePointSettings and RogueliteLineSettings each describe one map point and one line.
 */
using Ships;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class RogueliteData
{
    public List<RoguelitePointSettings> objectSettings = new List<RoguelitePointSettings>();
    public List<RogueliteLineSettings> lineSettings = new List<RogueliteLineSettings>();
    public List<RogueliteEquipmentName> equipment = new List<RogueliteEquipmentName>();
    public List<TempEffect> tempEffects = new List<TempEffect>();
    public List<int> eventNums = new List<int>();
    public int playerExp;
    public int level;
    public int waveID;
    public int pointID;
    public int fuel;
    public int consumptionFuel;
    public int currentNumberMap;
    public bool needCreateNewGrid;
    public int multiplyEnemyStat;
    public int stepToFinishPoint;
    public int restartCount;
    public bool isLoadConstructor;
    public int backgroundValue;
    public int bonusScore;
    public int foesScore;
    public int currentEventNum;
    public int startFuelCombat;

    /// <summary>
    /// new RogueliteData() binds to the parameterless constructor, because C# prefers a candidate
    /// that needs no default arguments. Both constructors end in Clear with GameMode.Null, giving
    /// 10 fuel.
    /// </summary>
    public RogueliteData(GameMode gameMode = GameMode.Null)
	{
        Clear(gameMode);
    }

    public RogueliteData()
    {
        Clear();
    }

    /// <summary>
    /// Resets only the map number, step count, constructor flag, fuel consumption and fuel. Lists,
    /// exp, level and the other counters keep their values.
    /// </summary>
    public void Clear(GameMode gameMode = GameMode.Null)
    {
        currentNumberMap = 1;
        stepToFinishPoint = 0;
        isLoadConstructor = false;

        consumptionFuel = 3;
        // Starting fuel is 20 for Story, 15 for Adventure and 10 for Trial or any other mode.
        switch (gameMode)
        {
            case GameMode.Story:
                fuel = 20;
                break;
            case GameMode.Adventure:
                fuel = 15;
                break;
            case GameMode.Trial:
                fuel = 10;
                break;
            default:
                fuel = 10;
                break;
        }
    }

    /// <summary>
    /// Linear scan; true as soon as any line has the given id.
    /// </summary>
    public bool CheckLine(int id)
    {
        for(int i = 0; i < lineSettings.Count; i++)
            if (lineSettings[i].id == id)
                return true;
        return false;
    }

    public void AddExp(int exp)
    {
        // With Fifteen equipped, all exp is dropped and no update is dispatched.
        if (equipment.Contains(RogueliteEquipmentName.Fifteen))
        {
            return;
        }
        Debug.Log(GetType() + ": Add exp - " + exp);
        playerExp += exp;
        // At most one level per call: 15 exp plus 30 gives 45, one level, and 25 exp is kept even
        // though that is still 20 or more. Each level also adds a point to the current combat
        // data.
        if (playerExp >= 20)
        {
            Common.manager.SaveManager.LoadCurrentCombatData().points++;
            level++;
            playerExp -= 20;
        }
        Common.UpdateExpSignal.Dispatch(level, playerExp);
    }

    /// <summary>
    /// Returns the first effect with that name, or null if none matches.
    /// </summary>
    public TempEffect GetTempEffect(RogueliteEquipmentName name)
    {
        for (int i = 0; i < tempEffects.Count; i++)
        {
            if (tempEffects[i].name == name)
            {
                return tempEffects[i];
            }
        }
        return null;
    }

    public bool ContainsTempEffect(RogueliteEquipmentName name)
    {
        for (int i = 0; i < tempEffects.Count; i++)
        {
            if (tempEffects[i].name == name)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Decrements every effect and removes those at zero or below. Indexes are gathered in
    /// ascending order and then reversed, so removing the later ones first keeps the earlier
    /// indexes valid. Ticks 1, 3, 1 become 0, 2, 0; index 2 and then index 0 are removed, leaving
    /// one effect with 2.
    /// </summary>
    public void TickTempEffects()
    {
        Debug.Log(GetType() + ": Tick temp effect");
        List<int> indexes = new List<int>();
        for(int i = 0; i < tempEffects.Count; i++)
        {
            tempEffects[i].tickCount--;
            if(tempEffects[i].tickCount <= 0)
            {
                indexes.Add(i);
            }
        }
        indexes.Reverse();
        foreach(int index in indexes)
        {
            tempEffects.RemoveAt(index);
        }
    }

    [System.Serializable]
    public class TempEffect
    {
        public RogueliteEquipmentName name;
        public int tickCount;
        public int count = 1;

        public TempEffect(RogueliteEquipmentName name, int tickCount, int count = 1)
        {
            this.name = name;
            this.tickCount = tickCount;
            this.count = count;
        }
    }
}

[System.Serializable]
public class RoguelitePointSettings
{
    public int portalPointID = -1;

    public Vector3 position;
    public int Line;
    public bool isActive;
    public bool isOpen;
    public int id;
    public RoguelitePointType pointType;
    public WeatherConditions weatherCondition;
    public int exp;
    public int fuel;
    public bool isLastButton;
    public bool isElite;
    public int starCount;
    public int waveOrEventNumber;
    public int score;
    public int reroll;
}

[System.Serializable]
public class RogueliteLineSettings
{
    public Vector3 position;
    public Vector3 eulerAngles;
    public int idStartPoint;
    public int idEndPoint;
    public int id;
    public float distance;
}
