/*
 * Serializable run state: the generated guns, fighters, spells, shields and tactics, plus wave,
 * game mode, weather, win and lose counts and points. Clear resets the counters, points and
 * weather and sets shouldGenerateNew. It leaves the generated lists, wave, mode and indexSettings
 * as they are.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class AdditionalData
{
    public List<GunNames> generatedGuns = new List<GunNames>();
    public List<FighterNames> generatedFighters = new List<FighterNames>();
    public int generatedWave;
    public GameMode gameMode;
    public int indexSettings;

    public int loseCount;
    public List<SpellNames> generatedSpells = new List<SpellNames>();
    public List<ShieldNames> generatedShields = new List<ShieldNames>();
    public List<TacticNames> generatedTactics = new List<TacticNames>();
    public int points;
    public bool shouldGenerateNew;

    public int warpNineCount;
    public WeatherConditions weatherConditions;
    public int winCount;
    /// <summary>
    /// Starts at 1 here and is set to 1 again in Clear, so a reset object never holds 0.
    /// </summary>
    public int resetCount = 1;

    public AdditionalData()
    {
        Clear();
    }

    public void Clear()
    {
        resetCount = 1;
        shouldGenerateNew = true;
        winCount = 0;
        loseCount = 0;
        points = 0;
        weatherConditions = WeatherConditions.Null;
    }
}
