/*
 * Holds the four color multipliers read by the identity buff classes; each constructor call
 * replaces the static instance, so the buffs read whichever object was built last.
 */
using UnityEngine;

public class IdentifyBuffsSettings
{
    public float BlueBuffMultiplier = 0f;
    public static IdentifyBuffsSettings instance;

    public float GreenBuffMultiplier = 0f;


    public IdentifyBuffsSettings(float blue, float red, float yellow, float green)
    {
        instance = this;
        BlueBuffMultiplier = blue;
        RedBuffMultiplier = red;
        YellowBuffMultiplier = yellow;
        GreenBuffMultiplier = green;
    }

    public float RedBuffMultiplier;
    public float YellowBuffMultiplier;
}
