/*
 * On activation, spawns one wall through the object pool from the Resources prefab
 * "Roguelite29Wall", parents it under a new "Walls" object attached to the
 * StarfieldMainController, and places it at the origin with scale 0.1 by 25 by 0.1.
 */
using UnityEngine;

public class Roguelite29EquipmentMediator : Mediator
{
    private TwentyNine view;

    private void Start()
    {
        SetComponent(
            ref view
        );
        view.ActivateSignal.AddListener(OnActivate);
        view.isSetUp = true;
    }

    private void OnActivate()
    {
        var wall = Resources.Load<GameObject>("Roguelite29Wall");
        var parent = new GameObject("Walls").transform;
        // A fresh "Walls" parent is created on each activation.
        parent.parent = FindObjectOfType<StarfieldMainController>().transform;
        var size = new Vector3(0.1f, 25f, 0.1f);
        InstantiateWall(wall, new Vector3(0, 0, 0), parent, size);
    }

    private void InstantiateWall(GameObject wall, Vector3 pos, Transform parent, Vector3 size)
    {
        var wallPoolEnemyVO =
            new PoolObjectVO(wall, pos, Quaternion.identity, null);
        // The pool fills newGameObject during Dispatch, and the next line reads it at once.
        Common.ReuseObjectInPoolSignal.Dispatch(wallPoolEnemyVO);
        // Rebinds the parameter from the prefab to the spawned instance.
        wall = wallPoolEnemyVO.newGameObject;
        wall.transform.SetParent(parent);
        wall.transform.localScale = size;
    }
}
