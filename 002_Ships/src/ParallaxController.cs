/*
 * At Start, picks one prefab at random from the list and asks the pool to create and then reuse it
 * at the origin under this transform.
 */
using System.Collections.Generic;
using UnityEngine;

public class ParallaxController : MonoBehaviour
{

    [SerializeField]
    private List<GameObject> parallaxObjects = new List<GameObject>();

    private void Start()
    {
        PoolObjectVO poolObjectVO = new PoolObjectVO(parallaxObjects[Random.Range(0, parallaxObjects.Count)], Vector3.zero,
            Quaternion.identity, transform, 1);

        Common.CreateObjectInPoolSignal.Dispatch(poolObjectVO);
        Common.ReuseObjectInPoolSignal.Dispatch(poolObjectVO);
    }
}
