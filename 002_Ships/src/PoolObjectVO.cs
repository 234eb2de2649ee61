/*
 * Describes one pool spawn: source object, position, rotation, optional parent and count.
 * newGameObject is not set by these constructors; callers read it later for the spawned instance.
 */
using UnityEngine;

public class PoolObjectVO
{
   public GameObject gameObject;
   public GameObject newGameObject;
   public Vector3 position;
   public Quaternion rotation;
   public Transform parent;
   /// <summary>
   /// Stays 1 unless a count-taking constructor sets it, so the parent-only overload spawns one.
   /// </summary>
   public int objectsCount = 1;


    public PoolObjectVO(GameObject go, Vector3 pos, Quaternion rot, Transform parent)
    {
        gameObject = go;
        position = pos;
        rotation = rot;
        this.parent = parent;
    }
    
    /// <summary>
    /// Leaves parent null.
    /// </summary>
    public PoolObjectVO(GameObject go, Vector3 pos, Quaternion rot, int count)
    {
        gameObject = go;
        position = pos;
        rotation = rot;
        objectsCount = count;
    }

    public PoolObjectVO(GameObject go, Vector3 pos, Quaternion rot, Transform parent = null, int count = 1)
    {
        gameObject = go;
        position = pos;
        rotation = rot;
        this.parent = parent;
        objectsCount = count;
    }
}
