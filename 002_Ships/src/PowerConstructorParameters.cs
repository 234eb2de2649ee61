/*
 * One gun entry: display data, its button in alterButton, and its GunNames value.
 */
using UnityEngine;

[System.Serializable]
public class PowerConstructorParameters
{
    public string name;
    public Sprite sprite;
    /// <summary>
    /// Named alterButton, unlike button in the other entry types; lookups must use this field.
    /// </summary>
    public AlternativeButton alterButton;
    public GunNames power;
}
