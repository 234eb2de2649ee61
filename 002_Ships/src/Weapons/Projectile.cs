/*
 * Pooled projectile that reports its trigger hits, carries an enemy color and can tint itself or
 * its hit effect. OnTriggerEnter2D dispatches ProjectileCollisionSignal for each collider except
 * those on dust-cloud layers. The SetColor methods store the color, and Destroy spawns the hit
 * effect recolored to that color.
 */
using UnityEngine;
using static Combat;

namespace Weapons
{
    public class Projectile : PoolObject
    {
        public bool isRight;
        public GameObject hitEffect;
        public bool needSetColor;

        /// <summary>
        /// Set only by the color methods here or in subclasses, and read by Destroy.
        /// </summary>
        public EnemyColor color { get; protected set; }

        public virtual void OnTriggerEnter2D(Collider2D collision)
        {
            // Layers whose names contain DustCloud are ignored, so those colliders never reach the
            // collision signal.
            if (LayerMask.LayerToName(collision.gameObject.layer).Contains("DustCloud")) return;

            ProjectileCollisionSignal.Dispatch(collision, this);
        }

        public void SetProjectileUp(Vector3 position)
        {
            transform.position = position;
        }

        #region Colors

        /// <summary>
        /// alpha is on a 0 to 255 scale, so 128 gives about 0.5 opacity. A SpriteRenderer on this
        /// object takes priority. Without one, every ParticleSystem here and in the children gets
        /// the color as its start color.
        /// </summary>
        public void SetColor(EnemyColor _color, bool needPaint = true, float alpha = 255)
        {
            color = _color;
            if (needPaint)
            {
                var c = Ships.ColorGiver.GetColor(_color);
                var r = GetComponent<SpriteRenderer>();
                if (r)
                {
                    r.color = new Color(c.r, c.g, c.b, alpha / 255f);
                }
                else
                {
                    foreach (var p in GetComponentsInChildren<ParticleSystem>())
                    {
                        var m = p.main;
                        m.startColor = new Color(c.r, c.g, c.b, alpha / 255f);
                    }
                }
            }
        }

        /// <summary>
        /// Paints the given transform instead of this object: its SpriteRenderer if present,
        /// otherwise a ParticleSystem on that transform only. The color is stored even when
        /// needPaint is false.
        /// </summary>
        public void SetColor(EnemyColor _color, Transform t, bool needPaint = true, float alpha = 255)
        {
            color = _color;
            var r = t.GetComponent<SpriteRenderer>();
            if (needPaint)
            {
                var c = Ships.ColorGiver.GetColor(_color);
                if (r)
                {
                    r.color = new Color(c.r, c.g, c.b, alpha / 255f);
                }
                else if (t.GetComponent<ParticleSystem>())
                {
                    var m = t.GetComponent<ParticleSystem>().main;
                    m.startColor = new Color(c.r, c.g, c.b, alpha / 255f);
                }
            }
        }

        public void SetColorHSV(EnemyColor color, Transform t)
        {
            // The color is stored before the switch, so a color without a case keeps it while the
            // material stays unchanged.
            this.color = color;
            var r = t.GetComponent<Renderer>();

            switch (color)
            {
                case EnemyColor.red:
                    {
                        // Reading material gives this renderer its own material instance, so the
                        // shader values change only this object.
                        r.material.SetFloat("_HueShift", 210);
                        r.material.SetFloat("_Saturation", 1.5f);
                    }
                    break;
                case EnemyColor.blue:
                    {
                        r.material.SetFloat("_HueShift", 0);
                        r.material.SetFloat("_Saturation", 1);
                    }
                    break;
                case EnemyColor.green:
                    {
                        r.material.SetFloat("_HueShift", 100);
                        r.material.SetFloat("_Saturation", 1);
                    }
                    break;
                case EnemyColor.yellow:
                    {
                        r.material.SetFloat("_HueShift", 170);
                        r.material.SetFloat("_Saturation", 1);
                    }
                    break;
                default: break;
            }
        }

        #endregion

        public override void Destroy()
        {
            base.Destroy();
            if (hitEffect)
            {
                var hitEffectObject = new Ships.Effect(hitEffect).StartEffect(transform.position, 0);
                // Each Transform under the effect, root included, is recolored with the stored
                // color, HSV first and plain second.
                if (needSetColor)
                {
                    foreach (var t in hitEffectObject.GetComponentsInChildren<Transform>())
                    {
                        NewSetColorCommand.SetColorHSV(color, t, 1);
                        NewSetColorCommand.SetColor(color, t);
                    }
                }
            }

            StopAllCoroutines();
        }
    }
}
