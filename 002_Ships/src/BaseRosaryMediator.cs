/*
 * Runs a ring of four colored beads that orbit the ship and are fired outward when the player is
 * hit. Registration or reuse builds a kinematic Rigidbody2D holder under the ship, spins it, and
 * starts Fire, which spawns the beads as children of that holder so they turn with it.
 * StartProjectile, subscribed to both player-damage signals, detaches the bead currently above the
 * ship and launches it. On collision a bead damages an enemy of its own color or a purple one,
 * then leaves the list and is destroyed, so view.alterProjectiles holds only beads still orbiting.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Ships;
using UnityEngine;
using Achievements;

public class BaseRosaryMediator : BaseDominionMediator
{
    /// <summary>
    /// Component assigned by the concrete subclass before registration; it holds the settings, the
    /// holder transform, its body and the bead list.
    /// </summary>
    protected Rosary view;

    /// <summary>
    /// Unscaled bead damage from settings; it is passed through GetDamage before being sent to the
    /// enemy formation.
    /// </summary>
    protected float baseSoulDamage => view.settings.rosary.baseDamage;
    /// <summary>
    /// Runs when the pooled mediator is reused: clears beads left from the previous life, rebuilds
    /// the holder only if it was lost, then restarts the spin and Fire.
    /// </summary>
    protected override void OnReuse()
    {
        base.OnReuse();

        // Unity's bool check skips entries whose objects are already destroyed.
        foreach (var projectile in view.alterProjectiles)
        {
            if (projectile)
            {
                Destroy(projectile.gameObject);
            }
        }

        view.alterProjectiles.Clear();

        // Same holder setup as in StartRegister, repeated only when the holder itself is gone; a
        // kept holder has just had its beads cleared.
        if (view.alterParent == null)
        {
            view.alterParent = new GameObject("Rosary", typeof(Rigidbody2D)).transform;
            view.alterProjectiles = new List<SpellProjectile>();
            view.alterParent.transform.parent = transform;
            view.alterParent.transform.localPosition = Vector3.zero;
        }

        if(view.rigid == null)
        {
            view.rigid = view.alterParent.GetComponent<Rigidbody2D>();
        }
        // A kinematic body ignores forces and gravity but still turns at its angular velocity, so
        // the holder spins steadily and carries every child bead around the ship.
        view.rigid.angularVelocity = view.settings.rosary.rotationSpeed;
        view.rigid.bodyType = RigidbodyType2D.Kinematic;

        // Started on the view, so the coroutine runs on the Rosary component rather than on this
        // mediator.
        view.StartCoroutine(Fire());
    }

    /// <summary>
    /// First-time setup; subscribing StartProjectile to both damage signals means a hit by an enemy
    /// projectile and a hit by powers each try to launch a bead.
    /// </summary>
    protected override void StartRegister()
    {
        base.StartRegister();

        view.alterParent = new GameObject("Rosary", typeof(Rigidbody2D)).transform; 
        view.alterProjectiles = new List<SpellProjectile>();
        
        Combat.Manager.damageManager.playerTakenDamageSignal.AddListener(StartProjectile);
        Combat.Manager.damageManager.playerTakeDamageByPowersSignal.AddListener(StartProjectile);

        view.alterParent.transform.parent = transform;
        view.alterParent.transform.localPosition = Vector3.zero;
        if (view.rigid == null)
        {
            view.rigid = view.alterParent.GetComponent<Rigidbody2D>();
        }

        view.rigid.angularVelocity = view.settings.rosary.rotationSpeed;
        view.rigid.bodyType = RigidbodyType2D.Kinematic;

        // Cached once here; OnReuse relies on these values staying set.
        view.alterMatchHit = Common.manager.SFXManager.playerSpecial.powerSFX.rosaryAlterMatchHit;

        view.hitEffect = Combat.Manager._settings.effectManager.manager.GetEffectByName("RosaryHit", EffectManager.EffectHolder.Player);
        view.StartCoroutine(Fire());

        // Added only here, not in OnReuse, so reuse does not stack another armor changer.
        view.roleSystem.ShipStats[RoleSystem.RoleSystemInstance.CalculatedStats.Armor.ToString()]
        .AddChangerOnTop(new RoleSystem.StatChanger((float)(view.settings.rosary.resistanceToDamage), false));
    }

    /// <summary>
    /// Drops the two damage subscriptions made in StartRegister.
    /// </summary>
    public override void OnRemove()
    {
        base.OnRemove();
        Combat.Manager.damageManager.playerTakenDamageSignal.RemoveListener(StartProjectile);
        Combat.Manager.damageManager.playerTakeDamageByPowersSignal.RemoveListener(StartProjectile);
    }

    /// <summary>
    /// Replaces the bead ring: waits while any listed bead is still active (an empty list passes at
    /// once), restarts the spin if it had stopped, destroys whatever beads are still listed, then
    /// spawns four new ones.
    /// </summary>
    protected IEnumerator Fire()
    {
        yield return new WaitUntil(() =>
        {
            for (int i = 0; i < view.alterProjectiles.Count; i++)
            {
                if (view.alterProjectiles[i].gameObject.activeSelf)
                    return false;
            }
            return true;
        });

        if (view.rigid.angularVelocity == 0)
        {
            view.rigid.angularVelocity = view.settings.rosary.rotationSpeed;
        }

        // Removes from the front until empty; entries already destroyed are dropped without a
        // Destroy call.
        while (view.alterProjectiles.Count > 0)
        {
            var poolProjectileVo = view.alterProjectiles[0];
            if (poolProjectileVo)
            {
                Destroy(poolProjectileVo.gameObject);
            }
            view.alterProjectiles.RemoveAt(0);
        }

        // Index i sets both the bead's color, through the cast to EnemyColor, and its slot on the
        // ring through GetOffsetPosition.
        for (int i = 0; i < 4; i++)
        {
            var key = view.settings.rosary.projectile;
            // The creation signal's handler fills vo.newProjectile, which is read right after
            // Dispatch.
            var vo = new PoolProjectileVo(key, transform, 1);
            Combat.CreateProjectileSignal.Dispatch(vo);

            var projectile = vo.newProjectile.GetComponent<SpellProjectile>();
            // Each new bead gets its own collision subscription.
            projectile.collisionEnterSignal.AddListener(ProjectileActionWhenCollideWithEnemyShip);
            EnemyColor color = (EnemyColor)i;
            // Kept inactive while it is placed, parented and recolored, and switched on only at
            // the end.
            projectile.gameObject.SetActive(false);
            projectile.SetProjectileUp(transform.position + GetOffsetPosition(i));
            // Parenting to the holder makes the bead orbit as the holder's body spins.
            projectile.transform.parent = view.alterParent;
            projectile.SetColor(color, false);

            // Only the hue of this color is used below.
            HSBColor projectileColor = new HSBColor(ColorGiver.GetColor(color));
          
            ParticleSystem[] psPpojectile = projectile.GetComponentsInChildren<ParticleSystem>();
            foreach (var pPPojectile in psPpojectile)
            {
                // For each particle system, every color-over-lifetime key keeps its saturation and
                // brightness but takes the bead's hue; colorKeys returns a copy, so a new array is
                // written with SetKeys and the gradient is assigned back to the module.
                var colorParticle = pPPojectile.colorOverLifetime;
                var ps = colorParticle.color.gradient;
                var N = ps.colorKeys.Length;
                GradientColorKey[] colorKeys = new GradientColorKey[N];
                for (int j = 0; j < N; j++)
                {
                    var colorKey = ps.colorKeys[j];
                    HSBColor temp = new HSBColor(colorKey.color);
                    temp.h = projectileColor.h;
                    colorKey.color = temp.ToColor();
                    colorKeys[j] = colorKey;
                }
                ps.SetKeys(colorKeys, ps.alphaKeys);
                colorParticle.color = ps;
            }

            projectile.gameObject.SetActive(true);

            view.alterProjectiles.Add(projectile);
        }

        yield return new WaitUntil(() =>
        {
            for (int i = 0; i < view.alterProjectiles.Count; i++)
            {
                if (view.alterProjectiles[i].gameObject.activeSelf)
                    return false;
            }
            return true;
        });
    }

    /// <summary>
    /// Maps a ring index to a start offset: even indices use up, odd ones right, and indices 2 and
    /// above are negated, all scaled by rotationOffset. Indices 0 to 3 give up, right, down and
    /// left; with rotationOffset 2, index 3 gives (-2, 0, 0).
    /// </summary>
    Vector3 GetOffsetPosition(int multiplier)
    {
        Vector3 offsetPosition;
        if (multiplier % 2 == 0)
        {
            offsetPosition = Vector3.up;
        }
        else
        {
            offsetPosition = Vector3.right;
        }

        if (multiplier / 2 != 0)
        {
            offsetPosition *= -1;
        }

        offsetPosition *= view.settings.rosary.rotationOffset;
        return offsetPosition;
    }

    /// <summary>
    /// Launches one bead per damage event. Destroyed entries are pruned first, then the first bead
    /// whose direction from the ship lies within 45 degrees of world up is chosen; if none does,
    /// nothing fires and the ring is left as it is.
    /// </summary>
    void StartProjectile(TakeDamageVO takeDamageVO)
    {
        view.alterProjectiles.RemoveAll(pr => !pr);
        if (view.alterProjectiles.Count > 0)
        {
            var projectile = view.alterProjectiles.Find(pr =>
            {
                var angle = Vector2.Angle(Vector2.up, (Vector2)pr.transform.position - (Vector2)transform.position);
                return (angle > -45 && angle < 45);
            });
            if (projectile && view.alterProjectiles.Contains(projectile))
            {
                view.alterProjectiles.Remove(projectile);
            }
            else
            {
                return;
            }
            // Velocity points from the ship's center through the bead, so a bead straight above
            // moves at (0, speed); unparenting stops it from following the spinning holder.
            projectile.GetComponent<Rigidbody2D>().velocity = (Vector2) ((projectile.transform.position - transform.position).normalized *
                                                                             view.settings.rosary.speed);
            projectile.transform.parent = null;
        }
    }

    /// <summary>
    /// Runs for any collision of a bead. Damage and the match sound happen only when the collider
    /// is an active enemy whose color equals the bead's or is purple, yet every non-null hit
    /// removes the bead from the list, shows the hit effect and destroys it, so a mismatched hit
    /// still uses the bead up.
    /// </summary>
    protected virtual void ProjectileActionWhenCollideWithEnemyShip(Collider2D col, SpellProjectile projectile)
    {
        var damageSuccess = false;

        if (col == null || projectile == null)
            return;

        var enemy = col.GetComponent<Enemy>();
        if (enemy != null)
        {
            if (enemy.gameObject.activeSelf && projectile != null && projectile.gameObject.activeSelf)
            {
                if (enemy.shipColor == projectile.color || enemy.shipColor == EnemyColor.purple)
                {
                    damageSuccess = Combat.Manager.enemyFormationView.TakeDamage(ship.gameObject, col.gameObject,
                        GetDamage(baseSoulDamage));
                    Common.manager.SFXManager.PlaySound(view.alterMatchHit);
                }
            }
        }
        if (view.alterProjectiles.Contains(projectile))
        {
            view.alterProjectiles.Remove(projectile);
        }

        // The achievement gains a stack only when TakeDamage reported success.
        if (damageSuccess)
        {
            AchievementManager.Instance.AddStacksToAchievement("ORDEAL_ACH");
        }

        var effect = new Effect(view.hitEffect);
        effect.StartEffect(projectile.transform.position, 0, null);

        projectile.Destroy();
    }
}
