/*
 * Shows root while any enemy is inside this trigger. Enter and exit events maintain the list, and
 * a loop once per second drops inactive enemies and toggles root.
 */
using System.Collections;
using System.Collections.Generic;
using Ships;
using UnityEngine;

public class RedLineController : MonoBehaviour
{
    [SerializeField]
    private BoxCollider2D _collider2D;

    [SerializeField]
    private GameObject root;

    public List<Enemy> enemies = new List<Enemy>();

    private void Start()
    {
        StartCoroutine(CheckEnemy());
    }

    /// <summary>
    /// There is no duplicate check, so an enemy entering twice is listed twice, and each exit
    /// removes one entry.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D other)
    {
        Enemy enemy = other.GetComponent<Enemy>();
        if (enemy)
        {
            enemies.Add(enemy);
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        Enemy enemy = other.GetComponent<Enemy>();
        if (enemy && enemies.Contains(enemy))
        {
            enemies.Remove(enemy);
        }
    }

    IEnumerator CheckEnemy()
    {
        while (true)
        {
            // WaitForSeconds uses scaled time, so these checks stall while timeScale is zero.
            yield return new WaitForSeconds(1f);
            // Inactive enemies are collected first and removed afterwards, because changing a list
            // during a foreach over it throws.
            List<Enemy> buffer = new List<Enemy>();
            foreach (var enemy in enemies)
            {
                if (!enemy.gameObject.activeSelf)
                {
                    buffer.Add(enemy);
                }
            }
            foreach (var enemy in buffer)
            {
                if (enemies.Contains(enemy))
                {
                    enemies.Remove(enemy);
                }
            }

            if (enemies.Count > 0)
            {
                root.SetActive(true);
            }
            else
            {
                root.SetActive(false);
            }
        }
    }
}
