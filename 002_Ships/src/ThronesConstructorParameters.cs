/*
 * One fighter entry: display data, its button, its FighterNames value, and its fighter GameObject.
 */
using UnityEngine;

[System.Serializable]
public class ThronesConstructorParameters
{
    public string name;
    public Sprite sprite;
    public AlternativeButton button;
    public FighterNames throne;
    /// <summary>
    /// Scene object for this fighter, separate from the button used to select it.
    /// </summary>
    public GameObject fighterObject;
}
