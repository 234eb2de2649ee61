/*
 * A wall with a hit budget. An enemy touching it is removed after a half-second delay and costs 10
 * hits, while any other collider costs 1. When the budget reaches zero, the wall destroys itself
 * and plays the EmptyWalls sound. SetUp must run before any collision, because the formation,
 * achievement manager and sound manager are cached there. The OnStart coroutine plays the spawn
 * effect and reveals the first child.
 */
using System.Collections;
using Ships;
using UnityEngine;

public class EmptyWall : MonoBehaviour
{
    private EnemyFormationView formation;
    private int hitsLeft;
    private Achievements.AchievementManager manager;
    private SFXManager sfxManager;
    /// <summary>
    /// Static, so it is shared by all walls and flips on every OnStart: the first wall starts at
    /// once, the second waits 1 s, the third starts at once, and so on.
    /// </summary>
    private static bool isFirst = true;

    public void SetUp(int hitCount, SFXManager sfxManager)
    {
        hitsLeft = hitCount;
        formation = FindObjectOfType<EnemyFormationView>();
        GetComponentInChildren<ParticleSystem>().Play();
        manager = Achievements.AchievementManager.Instance;
        this.sfxManager = sfxManager;
    }

    private IEnumerator OnStart()
    {
        if (!isFirst)
            yield return new WaitForSeconds(1.0f);
        isFirst = !isFirst;

        Vector3 pos = transform.position;

        // Pushes the effect outward from x = 0. With a scale of 1, a wall at x = 3 gets its effect
        // at x = 10, and a wall at x = -3 gets it at x = -10.
        if (transform.position.x > 0)
        {
            pos.x += 7 * transform.localScale.x;
        }
        else
        {
            pos.x -= 7 * transform.localScale.x;
        }
        var effect = new Effect(Combat.Manager._settings.effectManager.manager.GetEffectByName("EmptyWalls", Ships.EffectManager.EffectHolder.Player));
        effect.StartEffect(pos, transform);
        // Mirrors the effect for walls on the positive side so it faces the same way relative to
        // the center.
        if (transform.position.x > 0)
            effect.effect.transform.Rotate(0, -180, 0);
        yield return new WaitForSeconds(effect.duration / 2);
        // The child is revealed halfway through the effect, not when the wall is set up.
        transform.GetChild(0).gameObject.SetActive(true);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.layer == LayerMask.NameToLayer("Enemy"))
            StartCoroutine(DestroyEnemyPause(collision));
        else
        {
            hitsLeft--;

            if (hitsLeft <= 0)
            {
                // Unity defers Destroy to the end of the frame, so the sound on the next line
                // still plays.
                Destroy(gameObject);
                sfxManager.PlaySound(System.Array.Find(sfxManager.actsSFX, arr => arr.actName == TacticNames.EmptyWalls).GetEffect());
            }
        }
    }

    private IEnumerator DestroyEnemyPause(Collider2D collision)
    {
        // After the wait, Unity's overloaded == makes a destroyed collider compare equal to null,
        // which skips enemies already removed. If the wall itself is destroyed during the wait,
        // this coroutine stops with it.
        yield return new WaitForSeconds(0.5f);
        if (collision != null)
        {
            // One enemy costs 10 hits, so a wall with a hitCount of 10 or less ends after its
            // first enemy.
            hitsLeft -= 10;
            formation.ApplyAction(collision.gameObject, en => en.StopAllCoroutines());
            // An enemy with an enabled HealthPoint takes damage equal to its full current health,
            // bypassing armor; any other enemy is destroyed outright.
            if(collision.gameObject.GetComponent<HealthPoint>() != null && collision.gameObject.GetComponent<HealthPoint>().enabled)
                formation.TakeDamageWithoutArmor(null, collision.gameObject, collision.gameObject.GetComponent<HealthPoint>()._healthPoints);
            else
                Destroy(collision.gameObject);

            // Each removed enemy adds one stack, even on the hit that ends the wall.
            manager.AddStacksToAchievement("2D_SPACE_ACH", 1);
            if (hitsLeft <= 0)
            {
                Destroy(gameObject);
                sfxManager.PlaySound(System.Array.Find(sfxManager.actsSFX, arr => arr.actName == TacticNames.EmptyWalls).GetEffect());
            }
        }
    }
}
