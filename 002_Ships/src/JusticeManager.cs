using System.Collections.Generic;
using Ships;

/// <summary>
/// Justice drones avenge their formation: every enemy that dies while a Justice drone is alive
/// raises that drone's deathFriendEnemy, which makes its return fire stronger.
/// </summary>
public class JusticeManager
{
    public static JusticeManager instance = new JusticeManager();

    private readonly List<JusticeWeaponView> justices = new List<JusticeWeaponView>();

    /// <summary>
    /// Called for every enemy the formation creates.
    /// </summary>
    public void AddEnemy(Enemy enemy)
    {
        var justice = enemy.GetComponent<JusticeWeaponView>();
        if (justice != null)
        {
            // A drone taken again from the pool starts counting from zero.
            justice.deathFriendEnemy = 0;
            justices.Add(justice);
        }
        enemy.destroySignal.AddListener(OnEnemyDestroy);
    }

    private void OnEnemyDestroy(Enemy enemy)
    {
        enemy.destroySignal.RemoveListener(OnEnemyDestroy);
        // Drones of an unloaded scene are gone without a destroy signal.
        justices.RemoveAll(justice => justice == null || justice.gameObject == enemy.gameObject);
        foreach (var justice in justices)
        {
            justice.deathFriendEnemy++;
        }
    }
}
