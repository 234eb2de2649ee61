using System.Collections.Generic;
using Ships;

/// <summary>
/// Lovers keep their immunity (LoversWeaponView.isImmune) while an enemy that is not a Lovers is
/// alive in the formation; when the last of those dies, DispelImmune lifts it. Init starts a new
/// formation.
/// </summary>
public class LoversManager
{
    public static LoversManager instance = new LoversManager();

    private readonly List<LoversWeaponView> lovers = new List<LoversWeaponView>();
    private readonly List<Enemy> others = new List<Enemy>();

    public void Init()
    {
        lovers.Clear();
        others.Clear();
    }

    /// <summary>
    /// Called for every enemy the formation creates.
    /// </summary>
    public void AddEnemy(Enemy enemy)
    {
        var lover = enemy.GetComponent<LoversWeaponView>();
        if (lover != null)
        {
            lovers.Add(lover);
        }
        else
        {
            others.Add(enemy);
        }
        enemy.destroySignal.AddListener(OnEnemyDestroy);
    }

    /// <summary>
    /// Every Lovers alive can be hit again.
    /// </summary>
    public void DispelImmune()
    {
        lovers.RemoveAll(lover => lover == null);
        foreach (var lover in lovers)
        {
            lover.ImmuneDamage(false);
        }
    }

    private void OnEnemyDestroy(Enemy enemy)
    {
        enemy.destroySignal.RemoveListener(OnEnemyDestroy);
        lovers.RemoveAll(lover => lover == null || lover.gameObject == enemy.gameObject);
        if (others.Remove(enemy))
        {
            others.RemoveAll(other => other == null);
            if (others.Count == 0)
            {
                DispelImmune();
            }
        }
    }
}
