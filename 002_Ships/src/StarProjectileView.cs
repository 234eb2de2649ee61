/*
 * An enemy projectile that harms through lingering contact and bounces inside part of the screen.
 * Entering a trigger does nothing; while an overlap lasts, a hit fires at most once per cooldown,
 * and a Ship receives its enemy-projectile collision signal. FixedUpdate reflects velocity off the
 * left, right and bottom screen edges and off a ceiling at 40% of screen height.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Weapons;
using Ships;

public class StarProjectileView : EnemyProjectile
{
    public float cooldown = 1f;
 
    private float rotateAngle;
    private float lastRotate;

    private float lastTimeAttack;

    public override void OnTriggerEnter2D(Collider2D collision)
    {
    }

    public virtual void OnTriggerStay2D(Collider2D collider)
    {
        // With cooldown 1, a hit at 3.2 s blocks further hits until just after 4.2 s.
        if ( lastTimeAttack < Time.time)
        {
            lastTimeAttack = Time.time + cooldown;
            whenHit();
            if (collider.GetComponent<Ship>() != null)
            {
                collider.GetComponent<Ship>().CollisionTriggerEnterEnemyProjectileSignal.Dispatch(collider2D);
            }
        }
    }

    private void FixedUpdate()
    {
        var screenpoint = Camera.main.WorldToScreenPoint(transform.position);
        var velocity = (Vector3) rigidbody2D.velocity;
        // The sign is forced with Abs rather than flipped, so an object still past an edge keeps
        // heading back in.
        if (screenpoint.x < 0)
        {
            velocity.x = Mathf.Abs(velocity.x);
        } else if (screenpoint.x > Screen.width)
        {
            velocity.x = -Mathf.Abs(velocity.x);
        }
        
        if (screenpoint.y < 0)
        {
            velocity.y = Mathf.Abs(velocity.y);
        } else if (screenpoint.y > Screen.height * 0.4f)
        {
            velocity.y = -Mathf.Abs(velocity.y);
        }

        rigidbody2D.velocity = velocity;
    }
}
