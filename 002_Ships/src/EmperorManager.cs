using System.Collections.Generic;
using Ships;

/// <summary>
/// The Emperor answers for its subjects: every other enemy that dies while an Emperor is alive
/// makes that Emperor lock its beam on the player ship (EmperorWeaponView.DestroyPlayerShip; a
/// beam already running is kept).
/// </summary>
public class EmperorManager
{
    public static EmperorManager instance = new EmperorManager();

    private readonly List<EmperorWeaponView> emperors = new List<EmperorWeaponView>();

    /// <summary>
    /// Called for every enemy the formation creates.
    /// </summary>
    public void AddEnemy(Enemy enemy)
    {
        var emperor = enemy.GetComponent<EmperorWeaponView>();
        if (emperor != null)
        {
            emperors.Add(emperor);
        }
        enemy.destroySignal.AddListener(OnEnemyDestroy);
    }

    private void OnEnemyDestroy(Enemy enemy)
    {
        enemy.destroySignal.RemoveListener(OnEnemyDestroy);
        // Emperors of an unloaded scene are gone without a destroy signal.
        emperors.RemoveAll(emperor => emperor == null || emperor.gameObject == enemy.gameObject);
        foreach (var emperor in emperors)
        {
            if (emperor.gameObject.activeSelf)
            {
                emperor.DestroyPlayerShip();
            }
        }
    }
}
