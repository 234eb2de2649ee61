/*
 * Carries an angle and speed in, plus a result vector field for the computed velocity.
 */
using UnityEngine;


public class GetVelocityVectorVO
{
    public float angle;
    public float speed;
    public Vector3 result;

    public GetVelocityVectorVO(float angle, float speed)
    {
        this.angle = angle;
        this.speed = speed;
    }
}
