/*
 * A base component whose SetComponent helper assigns GetComponent<T>() from the same GameObject to
 * a ref field.
 */
using UnityEngine;

public class Mediator : MonoBehaviour
{
    protected virtual void SetComponent<T>(ref T t)
    {
        t = GetComponent<T>();
    }
}
