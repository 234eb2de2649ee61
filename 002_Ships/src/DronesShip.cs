using System.Collections.Generic;
using Ships;
using UnityEngine;

/// <summary>
/// A list of drone prefabs that spawners pick from by index or at random.
/// </summary>
[CreateAssetMenu]
public class DronesShip : ScriptableObject
{
    public List<Enemy> enemies = new List<Enemy>();
}
