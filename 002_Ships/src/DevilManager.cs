using System.Collections;
using System.Collections.Generic;
using Ships;
using UnityEngine;

/// <summary>
/// The Devil is shielded by its servants: while its immunity is on (DevilWeaponView.isImmune), each
/// other enemy that dies lifts it for the devil's timeDispelImmune seconds; a death during that
/// time starts the count again.
/// </summary>
public class DevilManager
{
    public static DevilManager instance = new DevilManager();

    private readonly List<DevilWeaponView> devils = new List<DevilWeaponView>();
    private readonly Dictionary<DevilWeaponView, float> dispelEnds = new Dictionary<DevilWeaponView, float>();

    /// <summary>
    /// Called for every enemy the formation creates.
    /// </summary>
    public void AddEnemy(Enemy enemy)
    {
        var devil = enemy.GetComponent<DevilWeaponView>();
        if (devil != null)
        {
            devils.Add(devil);
        }
        enemy.destroySignal.AddListener(OnEnemyDestroy);
    }

    private void OnEnemyDestroy(Enemy enemy)
    {
        enemy.destroySignal.RemoveListener(OnEnemyDestroy);
        // Devils of an unloaded scene are gone without a destroy signal.
        devils.RemoveAll(devil => devil == null || devil.gameObject == enemy.gameObject);
        foreach (var devil in devils)
        {
            if (!devil.isImmune || devil._settings == null || !devil.gameObject.activeSelf)
            {
                continue;
            }
            bool isDispelled = dispelEnds.ContainsKey(devil);
            dispelEnds[devil] = Time.time + devil._settings.timeDispelImmune;
            if (!isDispelled)
            {
                devil.StartCoroutine(DispelImmune(devil));
            }
        }
    }

    private IEnumerator DispelImmune(DevilWeaponView devil)
    {
        devil.ImmuneDamage(false);
        while (Time.time < dispelEnds[devil])
        {
            yield return null;
        }
        dispelEnds.Remove(devil);
        devil.ImmuneDamage(devil.isImmune);
    }
}
