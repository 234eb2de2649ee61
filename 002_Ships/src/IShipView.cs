using UnityEngine;

/// <summary>
/// Exposes a ship view's enabled flag and its GameObject.
/// </summary>
public interface IShipView 
{
    bool Enabled { get; set; }
    GameObject GObject { get; }
}
