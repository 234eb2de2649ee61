/*
 * Routes each projectile collision to the handlers registered for the hit layer, the projectile
 * kind and its side. Initialize must run before any registration, because it creates the tables,
 * and it subscribes Fire to the collision signal.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace Weapons
{
    public class CollisionManager : MonoBehaviour
    {
        Dictionary<string, Action<Collider2D, Projectile>> rules;

        Dictionary<string, Action<Projectile>> effects;

        Dictionary<string, Action<Collider2D>> audioEffect;

        public void AddListener(string layerName,
            Action<Collider2D, Projectile> newListener, Power.PowerLocation location,
            Action<Projectile> effect)
        {
            // A key is layerName plus the PowerLocation name, so layerName "EnemyMain" with
            // RightPower matches Fire's key "EnemyMainRightPower"; further listeners and effects
            // for the same key are chained.
            var resultName = layerName + location;


            if (rules.ContainsKey(resultName))
            {
                rules[resultName] += newListener;
                effects[resultName] += effect;
            }
            else
            {
                rules.Add(layerName + location, newListener);
                effects.Add(layerName + location, effect);
            }
        }

        public void AddAudioEffect(string layerName, Power.PowerLocation location, Action<Collider2D> playAction)
        {
            // Fire looks sounds up by kind and side only, for example "MainRightPower", so
            // layerName here must be the kind; a second registration for the same key throws.
            audioEffect.Add(layerName + location, playAction);
        }

        public void Initialize()
        {
            rules = new Dictionary<string, Action<Collider2D, Projectile>>();
            effects = new Dictionary<string, Action<Projectile>>();
            audioEffect = new Dictionary<string, Action<Collider2D>>();

            Combat.ProjectileCollisionSignal.AddListener(Fire);
        }


        public void Fire(Collider2D collider, Projectile bullet)
        {
            var layerName = LayerMask.LayerToName(collider.gameObject.layer);
            if (layerName.Contains("Border"))
            {
                layerName = "Border";
            }

            // Names containing "Main" win over "Alter", and any other name counts as "Bonus".
            // Example: layer Enemy, bullet "MainShot" and isRight give the key
            // "EnemyMainRightPower".
            var location = bullet.name.Contains("Main") ? "Main" : 
                (bullet.name.Contains("Alter") ? "Alter" : "Bonus");
            var powerLocation = bullet.isRight ? Power.PowerLocation.RightPower : Power.PowerLocation.LeftPower;

            location += powerLocation;

            layerName += location;
            if (rules.ContainsKey(layerName))
            {
                // A sound plays only when a rule exists for the full key; then the rule and its
                // effect run, in that order.
                if (audioEffect.ContainsKey(location))
                {
                    audioEffect[location](collider);
                }

                rules[layerName](collider, bullet);
                effects[layerName](bullet);
            }
        }
    }
}
