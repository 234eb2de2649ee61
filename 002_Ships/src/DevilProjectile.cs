/*
 * Flame projectile that hurts over time while in contact rather than on entry: while a collider
 * stays inside, it fires whenHit and notifies a Ship at most once per cooldown.
 */
using UnityEngine;
using Ships;
using Weapons;

public class DevilProjectile : EnemyProjectile
{
    public float cooldown = 1f;

    private float lastTimeAttack;

    public override void OnTriggerEnter2D(Collider2D collision)
    {
    }

    public virtual void OnTriggerStay2D(Collider2D collider)
    {
        if (lastTimeAttack < Time.time)
        {
            // lastTimeAttack holds the next allowed time, so with cooldown 1 and a hit at 3 s, the
            // next hit can come after 4 s.
            lastTimeAttack = Time.time + cooldown;
            whenHit.Invoke();
            if (collider.GetComponent<Ship>() != null)
            {
                collider.GetComponent<Ship>().CollisionTriggerEnterEnemyProjectileSignal.Dispatch(collider2D);
            }
        }
    }

    public override void OnObjectReuse()
    {
        base.OnObjectReuse();
        // Resetting to zero lets a reused projectile hit at once.
        lastTimeAttack = 0;
    }
}
