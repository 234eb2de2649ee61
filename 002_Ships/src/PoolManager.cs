using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Object pools keyed by prefab: CreatePool makes the copies once, GetReuseObject hands out an
/// inactive copy (or a new one when all are in use) at the given place.
/// </summary>
public class PoolManager
{
    private readonly Dictionary<int, List<GameObject>> pools = new Dictionary<int, List<GameObject>>();

    public void CreatePool(GameObject prefab, int count, Transform parent)
    {
        int key = prefab.GetInstanceID();
        if (pools.ContainsKey(key))
            return;
        List<GameObject> pool = new List<GameObject>();
        for (int i = 0; i < count; i++)
        {
            GameObject copy = Object.Instantiate(prefab, parent);
            copy.SetActive(false);
            pool.Add(copy);
        }
        pools.Add(key, pool);
    }

    public GameObject GetReuseObject(GameObject prefab, Vector3 position, Quaternion rotation, Transform parent)
    {
        List<GameObject> pool;
        if (!pools.TryGetValue(prefab.GetInstanceID(), out pool))
        {
            pool = new List<GameObject>();
            pools.Add(prefab.GetInstanceID(), pool);
        }
        // Copies destroyed outside the pool are forgotten.
        pool.RemoveAll(obj => obj == null);
        GameObject reused = pool.Find(obj => !obj.activeSelf);
        if (reused == null)
        {
            reused = Object.Instantiate(prefab, parent);
            pool.Add(reused);
        }
        reused.transform.SetParent(parent);
        reused.transform.position = position;
        reused.transform.rotation = rotation;
        reused.SetActive(true);
        PoolObject poolObject = reused.GetComponent<PoolObject>();
        if (poolObject != null)
            poolObject.OnObjectReuse();
        return reused;
    }
}
