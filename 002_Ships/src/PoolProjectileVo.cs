/*
 * Pool request for a projectile; both constructors pass its gameObject and count to the count
 * overload, so parent stays null. newProjectile is not set here.
 */
using UnityEngine;
using Weapons;

public class PoolProjectileVo : PoolObjectVO
{
    public Projectile newProjectile;
    public Projectile projectile;

    /// <summary>
    /// Position and rotation come from the transform at construction time.
    /// </summary>
    public PoolProjectileVo(Projectile proj, Transform t, int count = 1)
        : base(proj.gameObject, t.position, t.rotation, count)
    {
        this.projectile = proj;
        this.position = t.position;
        this.rotation = t.rotation;
    }

    public PoolProjectileVo(Projectile proj, Vector3 pos, Quaternion rot, int count = 1)
        : base(proj.gameObject, pos, rot, count)
    {
        this.projectile = proj;
        this.position = pos;
        this.rotation = rot;
    }
}
