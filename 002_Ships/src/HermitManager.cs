using System.Collections;
using System.Collections.Generic;
using Ships;

/// <summary>
/// Hermits come out one at a time: of the Hermits alive only the first one can be hit, the others
/// are immune (their HealthPoint is off, so enemy buffs and teleports pass them by) until it dies.
/// Init starts a new formation.
/// </summary>
public class HermitManager
{
    public static HermitManager instance = new HermitManager();

    private readonly List<Enemy> hermits = new List<Enemy>();

    public void Init()
    {
        hermits.Clear();
    }

    /// <summary>
    /// Called for every enemy the formation creates.
    /// </summary>
    public void AddEnemy(Enemy enemy)
    {
        if (enemy.GetComponent<HermitView>() == null)
        {
            return;
        }
        hermits.RemoveAll(hermit => hermit == null);
        hermits.Add(enemy);
        enemy.destroySignal.AddListener(OnHermitDestroy);
        enemy.StartCoroutine(SetImmune(enemy, hermits.Count > 1));
    }

    private void OnHermitDestroy(Enemy enemy)
    {
        enemy.destroySignal.RemoveListener(OnHermitDestroy);
        bool wasFirst = hermits.IndexOf(enemy) == 0;
        hermits.Remove(enemy);
        hermits.RemoveAll(hermit => hermit == null);
        if (wasFirst && hermits.Count > 0)
        {
            hermits[0].StartCoroutine(SetImmune(hermits[0], false));
        }
    }

    /// <summary>
    /// The enemy gets its HealthPoint once its role system is built, so this waits for it.
    /// </summary>
    private IEnumerator SetImmune(Enemy hermit, bool isImmune)
    {
        while (hermit.healthPoint == null)
        {
            yield return null;
        }
        hermit.healthPoint.enabled = !isImmune;
    }
}
