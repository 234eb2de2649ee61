/*
 * Holds a single projectile reference as a plain data object.
 */
using UnityEngine;
using Weapons;

public class ProjectileVO
{
    public Projectile projectile;
}
