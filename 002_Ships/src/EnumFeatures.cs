using System;
using System.Collections.Generic;

/// <summary>
/// Helpers for enums: random members, and a member from its name.
/// </summary>
public static class EnumFeatures
{
    /// <summary>
    /// Any member of T, each as likely.
    /// </summary>
    public static T RandomEnumValue<T>()
    {
        Array values = Enum.GetValues(typeof(T));
        return (T)values.GetValue(UnityEngine.Random.Range(0, values.Length));
    }

    /// <summary>
    /// count random members of T. With unique no member comes twice, and count is cut to the number
    /// of members; without it each draw is free.
    /// </summary>
    public static List<T> RandomEnumValues<T>(int count, bool unique)
    {
        List<T> values = new List<T>((T[])Enum.GetValues(typeof(T)));
        List<T> result = new List<T>();
        while (result.Count < count && values.Count > 0)
        {
            int index = UnityEngine.Random.Range(0, values.Count);
            result.Add(values[index]);
            if (unique)
            {
                values.RemoveAt(index);
            }
        }
        return result;
    }

    /// <summary>
    /// The member that value names, or defaultValue when it names none.
    /// </summary>
    public static T GetEnum<T>(this string value, T defaultValue = default(T), bool ignoreCase = false) where T : struct
    {
        T result;
        return Enum.TryParse(value, ignoreCase, out result) && Enum.IsDefined(typeof(T), result) ? result : defaultValue;
    }
}
