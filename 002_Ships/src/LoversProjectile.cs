using UnityEngine;
using Weapons;

/// <summary>
/// Projectile that bounces off the left and right screen edges.
/// </summary>
public class LoversProjectile: EnemyProjectile
{
    private void FixedUpdate()
    {
        Vector2 targetPos = Camera.main.WorldToScreenPoint (transform.position);
        Vector3 vector = rigidbody2D.velocity;

        // Left Side of Screen
        if (targetPos.x < 0)
        {
            // The sign of x is forced rather than flipped, so a shot already heading back isn't
            // turned around again.
            vector.x = Mathf.Abs(vector.x);
            rigidbody2D.velocity = vector;
        }

        // Right Side of Screen
        else if (targetPos.x > Screen.width)
        {
            vector.x = -Mathf.Abs(vector.x);
            rigidbody2D.velocity = vector;
        }
    }

    /// <summary> Calculates the velocity vector </summary>
    /// <returns> The vector velocity</returns>
    public Vector3 GetVelocityVector(float angle, float speed, bool isDegrees = true)
    {
        if (isDegrees)
        {
            angle = angle * Mathf.PI / 180;
        }
        return new Vector3(Mathf.Sin(angle), -Mathf.Cos(angle)) * speed;
    }
}
