/*
 * Wraps particle prefabs. Effect clones its prefab under a shared "Effects" object, and the timed
 * overload schedules destruction after a given or computed lifetime. StopEffect stops the
 * particles, hides line renderers, reparents the clone to the shared object, and destroys it once
 * the remaining particle lifetime has passed. PermanentEffect spawns with identity rotation, and
 * MeshEffect spawns under a parent and builds a mesh from the parent's sprite. ColorGiver maps
 * EnemyColor to Unity colors and back. Delayed destruction runs as a coroutine on
 * GameManager.instance, so that object must exist.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Ships
{
    /// <summary>
    /// One-frame effect processed with Particle System;
    /// </summary>
    public class Effect : IEffectOnShip
    {
        /// <summary>
        /// Static, so every effect shares one holder. Unity's null check is also true for a
        /// destroyed object, so the holder is recreated after a scene unload.
        /// </summary>
        private static Transform _effectHolder;
        protected Transform effectHolder
        {
            get
            {
                if (_effectHolder == null)
                {
                    _effectHolder = new GameObject("Effects").transform;
                }
                return _effectHolder;
            }
        }
        /// <summary>
        /// Starts as the prefab itself and is replaced by the latest clone, so StopEffect acts only
        /// on the most recent start.
        /// </summary>
        public GameObject effect { get; protected set; }
        public float duration { get; private set; }
        /// <summary>
        /// Kept apart from effect so that Effect's start methods always clone the original prefab,
        /// not an earlier clone.
        /// </summary>
        protected readonly GameObject prefab;

        public Effect(GameObject effect)
        {
            this.effect = effect;
            this.prefab = effect;
        }

        /// <summary>
        /// Instantiate effect in desired place
        /// </summary>
        /// <param name="place">Needed place</param>
        /// <param name="parent">Needed parent, default is effectHolder</param>
        /// <returns>New effect link</returns>
        public virtual GameObject StartEffect(Vector3 place, Transform parent)
        {
            if (parent == null)
            {
                parent = effectHolder;
            }
            // Keeps the clone in effect; every start clones the prefab.
            effect = UnityEngine.Object.Instantiate(prefab, place, prefab.transform.rotation, parent);

            return effect;
        }

        /// <summary>
        /// Instantiate effect in desired place with desired time of life
        /// </summary>
        /// <param name="place">Needed place</param>
        /// <param name="time">Life time, 0 if need system to select it</param>
        /// <param name="parent">Needed parent, default is effectHolder</param>
        /// <returns>New effect link</returns>
        public virtual GameObject StartEffect(Vector3 place, float time = 0, Transform parent = null)
        {
            //Disabled effects does not processed (Disabled in editor)
            if (prefab != null && prefab.name != "DefaultEmptyEffect")
            {
                //If no choice (system must selected effect life)
                if (time == 0)
                {
                    // Only reached when no time was given, so the lifetime is computed from the
                    // prefab's particle systems.
                    ParticleSystem[] particleEffects = prefab.GetComponentsInChildren<ParticleSystem>();
                    foreach (ParticleSystem particle in particleEffects)
                    {
                        ParticleSystem.MainModule main = particle.main;

                        // Example: duration 1, maximum start lifetime 2 and maximum start delay
                        // 0.5 give 3.5; with a second system giving 2.5, time stays 3.5, the
                        // largest value.
                        float timeBeforeLifeEnd =  main.duration + main.startLifetime.constantMax + main.startDelay.constantMax;

                        if (time < timeBeforeLifeEnd)
                        {
                            time = timeBeforeLifeEnd;
                        }
                    }
                }

                // The clone below comes from the virtual two-argument overload, so
                // PermanentEffect's override decides how a timed clone is placed.
                duration = time;
                // Destruction is scheduled for the clone made by this call.
                GameObject instance = StartEffect(place, parent);
                // The coroutine holds its own reference to this clone, so a later start that
                // replaces effect does not cancel this destruction.
                GameManager.instance.StartCoroutine(DestroyDelay(time, instance));

                return instance;
            }

            // The prefab is null or named "DefaultEmptyEffect": nothing is spawned and the caller
            // gets null.
            return null;
        }

        /// <summary>
        /// Stops effect
        /// </summary>
        /// <param name="isImmediatelyOff">If true - does not wait for life time end</param>
        public void StopEffect(bool isImmediatelyOff = false)
        {
            // Unity's check is false for a destroyed clone, so stopping twice after destruction
            // does nothing.
            if (effect)
            {
                // Reparenting detaches the clone from what it was attached to, so it can fade out
                // even if that parent is destroyed.
                effect.transform.parent = effectHolder;
                float waitTime = 0;
                ParticleSystem[] particleEffects = effect.GetComponentsInChildren<ParticleSystem>();
                foreach (ParticleSystem particle in particleEffects)
                {
                    particle.Stop();

                    // The wait is the longest constant start lifetime among the systems, letting
                    // live particles finish; with isImmediatelyOff it stays 0.
                    float timeBeforeLifeEnd = particle.main.startLifetime.constant;
                    if (timeBeforeLifeEnd > waitTime && !isImmediatelyOff)
                    {
                        waitTime = timeBeforeLifeEnd;
                    }
                }
                // Line renderers are hidden at once, since they have no lifetime to fade out.
                LineRenderer[] lineRenderers = effect.GetComponentsInChildren<LineRenderer>();
                foreach (LineRenderer lineRenderer in lineRenderers)
                {
                    lineRenderer.enabled = false;
                }

                GameManager.instance.StartCoroutine(DestroyDelay(waitTime, effect));
            }
        }

        //Coroutine for delayed destroy if time has been choosed
        private IEnumerator DestroyDelay(float time, GameObject target)
        {
            // WaitForSeconds uses scaled time, so with Time.timeScale at 0 the destruction waits
            // until time resumes.
            yield return new WaitForSeconds(time);
            UnityEngine.Object.Destroy(target);
        }
    }
    
    /// <summary>
    /// Effect that can be launched only once per effects' life unless it will be stopped
    /// </summary>
    public class PermanentEffect : Effect
    {
        public PermanentEffect(GameObject effect) : base(effect)
        {

        }

        /// <summary>
        /// Same as the base overload but with identity rotation instead of the prefab's rotation,
        /// and with parent optional.
        /// </summary>
        public override GameObject StartEffect(Vector3 place, Transform parent = null)
        {
            if (parent == null)
            {
                parent = effectHolder;
            }

            effect = UnityEngine.Object.Instantiate(prefab, place, Quaternion.identity, parent);

            return effect;
        }
    }
    
    /// <summary>
    /// Particle System effect that also created a Mesh for (for example) Screen effects
    /// </summary>
    public class MeshEffect : Effect
    {
        public MeshEffect(GameObject effect) : base(effect)
        {

        }

        /// <summary>
        /// Spawns only when time is nonzero and a parent is given, and schedules no destruction. It
        /// clones effect, which after the first start is the previous clone rather than the prefab.
        /// </summary>
        public override GameObject StartEffect(Vector3 place, float time = 0, Transform parent = null)
        {
            if (effect.name != "DefaultEmptyEffect" && time != 0 && parent != null)
            {
                effect = UnityEngine.Object.Instantiate(effect, place, effect.transform.rotation, parent);
                // Builds a mesh renderer from the parent's first child SpriteRenderer; this
                // overload passes the new clone to UpdateMeshEffect.
                SpriteToMesh.CreateMeshRenderer(parent.GetComponentInChildren<SpriteRenderer>());
                effect.GetComponentInChildren<PSMeshRendererUpdater>().UpdateMeshEffect(effect);

                return effect;
            }

            return null;
        }

        public override GameObject StartEffect(Vector3 place, Transform parent)
        {
            if (effect.name != "DefaultEmptyEffect" && parent != null)
            {
                effect = UnityEngine.Object.Instantiate(effect, place, effect.transform.rotation, parent);
                SpriteRenderer parentSpriteRenderer = parent.GetComponentInChildren<SpriteRenderer>();
                // The renderer's texture is set to the sprite's texture, and UpdateMeshEffect then
                // receives the parent object, not the clone.
                SpriteToMesh.CreateMeshRenderer(parentSpriteRenderer).material.mainTexture = parentSpriteRenderer.sprite.texture;

                effect.GetComponentInChildren<PSMeshRendererUpdater>().UpdateMeshEffect(parent.gameObject);
                return effect;
            }

            return null;
        }

        /// <summary>
        /// When isNeedOnlyMesh is false, this defers to the two-argument override. When it is true,
        /// it skips the name check and the mesh renderer, and makes the clone's particles emit from
        /// a mesh built from the parent's sprite.
        /// </summary>
        public GameObject StartEffect(Vector3 place, Transform parent, bool isNeedOnlyMesh)
        {
            if (!isNeedOnlyMesh)
            {
                return StartEffect(place, parent);
            }

            effect = UnityEngine.Object.Instantiate(effect, place, effect.transform.rotation, parent);
            Mesh m = SpriteToMesh.Convert(parent.GetComponentInChildren<SpriteRenderer>());

            foreach (ParticleSystem ps in effect.GetComponentsInChildren<ParticleSystem>())
            {
                ParticleSystem.ShapeModule shape = ps.shape;
                shape.shapeType = ParticleSystemShapeType.Mesh;
                shape.mesh = m;
                // Cancels the system's world scale on the x axis; e.g. a lossy scale of 2 gives a
                // mesh scale of 0.5.
                shape.meshScale = 1 / ps.transform.lossyScale.x;
            }

            return effect;
        }
    }

    /// <summary>
    /// Extension methods converting between EnemyColor and Unity colors: purple maps to magenta and
    /// hoar to gray. Any value not listed throws in either direction, so ParseColor accepts only
    /// colors equal to these constants.
    /// </summary>
    public static class ColorGiver
    {
        public static Color GetColor(this EnemyColor color)
        {
            switch(color)
            {
                case EnemyColor.blue:
                    return Color.blue;
                case EnemyColor.green:
                    return Color.green;
                case EnemyColor.purple:
                    return Color.magenta;
                case EnemyColor.red:
                    return Color.red;
                case EnemyColor.yellow:
                    return Color.yellow;
                case EnemyColor.hoar:
                    return Color.gray;
                default:
                    throw new Exception("There is no fitting color");
            }
        }

        public static EnemyColor ParseColor(this Color color)
        {
            if (color == Color.blue)
            {
                return EnemyColor.blue;
            }
            if (color == Color.green)
            {
                return EnemyColor.green;
            }
            if (color == Color.red)
            {
                return EnemyColor.red;
            }
            if (color == Color.yellow)
            {
                return EnemyColor.yellow;
            }
            if (color == Color.magenta)
            {
                return EnemyColor.purple;
            }
            if (color == Color.gray)
            {
                return EnemyColor.hoar;
            }

            throw new Exception("There is no fitting color");
        }
    }
}
