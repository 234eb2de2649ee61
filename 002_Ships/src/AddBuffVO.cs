/*
 * Holds one buff duration, set through the constructor.
 */
using UnityEngine;

public class AddBuffVO : MonoBehaviour
{
    public float time;

    public AddBuffVO(float time)
    {
        this.time = time;
    }
}
