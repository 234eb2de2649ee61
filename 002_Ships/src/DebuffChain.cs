using System;
using System.Collections.Generic;

/// <summary>
/// Ordered chain of debuff handlers. Fire passes the time through every handler in turn, each one
/// getting the time the previous one returned, and returns the last result.
/// </summary>
public class DebuffChain
{
    private readonly List<Func<Debuff, bool, float, float>> functions = new List<Func<Debuff, bool, float, float>>();

    public void Listen(Func<Debuff, bool, float, float> func)
    {
        functions.Add(func);
    }

    /// <summary>
    /// The handler runs before those already added.
    /// </summary>
    public void ListenOnTop(Func<Debuff, bool, float, float> func)
    {
        functions.Insert(0, func);
    }

    public void Unlisten(Func<Debuff, bool, float, float> func)
    {
        functions.Remove(func);
    }

    public float Fire(Debuff debuff, bool isOverwhelming, float time)
    {
        // Iterates over a copy so handlers can add or remove handlers during Fire.
        foreach (var func in functions.ToArray())
        {
            time = func(debuff, isOverwhelming, time);
        }
        return time;
    }
}
