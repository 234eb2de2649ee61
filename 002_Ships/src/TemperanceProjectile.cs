/*
 * An enemy projectile that registers a hit on any contact; when the layer name contains "Player",
 * it plays its effect there and destroys itself 0.3 s later.
 */
using Ships;
using UnityEngine;
using Weapons;

public class TemperanceProjectile : EnemyProjectile
{
    public override void OnTriggerEnter2D(Collider2D collision)
    {
        whenHit();
        if(LayerMask.LayerToName(collision.gameObject.layer).Contains("Player"))
        {
            new Effect(Combat.Manager._settings.effectManager.manager.GetEffectByName(effectPrefabKey, EffectManager.EffectHolder.Enemy)).StartEffect(collision.transform.position);
            Destroy(gameObject, 0.3f);
        }
    }
}
