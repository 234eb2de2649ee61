/*
 * One shield entry: display data, its button, and its ShieldNames value.
 */
using UnityEngine;

[System.Serializable]
public class DominionsConstructorParameters
{
    public string name;
    public Sprite sprite;
    /// <summary>
    /// Matched by GameObject name in ConstructorManagerView.GetButton.
    /// </summary>
    public AlternativeButton button;
    public ShieldNames dominion;
}
