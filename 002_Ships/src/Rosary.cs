/*
 * Holds the state of the bead-ring dominion; the required mediator fills these fields and drives
 * the beads.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(RosaryMediator))]
public class Rosary : Dominions.Dominion
{
    public AudioClip alterMatchHit;

    public Transform alterParent;
    public List<SpellProjectile> alterProjectiles;
    public Rigidbody2D rigid;

    public GameObject hitEffect;

    public override string collisionEffectKey => null;

    /// <summary>
    /// Empty, so shield hits trigger nothing extra here.
    /// </summary>
    public override void ShieldAction(object projectile)
    {
    }
}
