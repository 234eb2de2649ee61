/*
 * Holds the typed StarView and hands it to the shared enemy registration.
 */
using UnityEngine;

public class BaseStarMediator : BaseEnemyMediator
{
    protected StarView starView;

    protected virtual void RegisterEnemy()
    {
        base.RegisterEnemy(starView);
    }
}
