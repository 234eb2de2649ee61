/*
 * When an Enemy-layer collider enters the trigger, waits 0.1 seconds and then, if that collider
 * still exists, sets its enemy's crystal to yellow.
 */
using Ships;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Roguelite29Wall : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.layer == LayerMask.NameToLayer("Enemy"))
        {
            StartCoroutine(DestroyEnemyPause(collision));
        }
    }

    private IEnumerator DestroyEnemyPause(Collider2D collision)
    {
        yield return new WaitForSeconds(0.1f);
        // Unity's overloaded null check also catches a collider destroyed during the wait.
        if (collision != null)
            collision.GetComponent<Enemy>().setNewCrystal(global::EnemyColor.yellow);
    }
}
