/*
 * Serializable entry pairing a display name and sprite with an act and button.
 */
using UnityEngine;

[System.Serializable]
public class ActsConstructorParameters
{
    public string name;
    public Sprite sprite;
    public TacticNames act;
    public AlternativeButton button;
}
