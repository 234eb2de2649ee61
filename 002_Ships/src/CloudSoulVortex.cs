/*
 * While enabled, checks every 0.1 s for a ship inside the collider's circle. For the first one
 * found, it sends 5 player damage and adds 2.5 spirit. Disabling stops the loop, and enabling
 * starts a fresh one.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Serialization;

public class CloudSoulVortex : MonoBehaviour
{
    private Ships.Ship ship;
    [SerializeField]
    private CircleCollider2D col;

    private void OnEnable()
    {
        StartCoroutine(Attack());
    }

    private void OnDisable()
    {
        StopAllCoroutines();
    }

    private IEnumerator Attack()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.1f);
            // With a zero direction, the cast only tests what overlaps the circle at the current
            // position.
            var hits = Physics2D.CircleCastAll(transform.position, col.radius, Vector2.zero);
            foreach (var e in hits)
            {
                ship = e.transform.GetComponent<Ships.Ship>();
                if (ship)
                {
                    Combat.Manager.damageManager.playerTakenDamageSignal.Dispatch(new TakeDamageVO(null, null, 5, true, ""));
                    ship.GetComponent<Ships.Spirit>().AddSpirit(2.5f);
                    // Only the first ship counts on each tick. At 10 ticks a second, that is up to
                    // 50 damage and 25 spirit per second.
                    break;
                }
            }
        }
    }
}
