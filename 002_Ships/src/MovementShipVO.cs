/*
 * Carries a transform with left and right edges and speed values.
 */
using UnityEngine;

public class MovementShipVO
{
    public Transform transform;
    public float leftEdge;
    public float rightEdge;
    public float currentSpeed;
    public float speedUnit;
}
