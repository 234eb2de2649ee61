/*
 * One spell entry: display data, its button, and its SpellNames value.
 */
using UnityEngine;

[System.Serializable]
public class SoulsConstructorParameters
{
    public string name;
    public Sprite sprite;
    /// <summary>
    /// Looked up by GameObject name in GetButton for UIGroups.Spell.
    /// </summary>
    public AlternativeButton button;
    public SpellNames soul;
}
