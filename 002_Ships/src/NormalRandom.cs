using UnityEngine;

/// <summary>
/// Normally distributed random numbers.
/// </summary>
public static class NormalRandom
{
    /// <summary>
    /// A sample of the normal distribution with the given mean and standard deviation (Box-Muller).
    /// It is not clamped: about one sample in three lies more than one deviation from the mean.
    /// </summary>
    public static float Range(float mean, float deviation)
    {
        // value can be 0, whose logarithm is infinite, so it is drawn again.
        float u1;
        do
        {
            u1 = Random.value;
        } while (u1 <= 0f);
        float u2 = Random.value;
        float standard = (float)System.Math.Sqrt(-2.0 * System.Math.Log(u1)) * Mathf.Sin(2f * Mathf.PI * u2);
        return mean + deviation * standard;
    }
}
