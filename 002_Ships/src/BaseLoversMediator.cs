/*
 * Holds the typed LoversView and hands it to the shared enemy registration.
 */
using UnityEngine;

public class BaseLoversMediator : BaseEnemyMediator
{
    protected LoversView loversView;

    protected virtual void RegisterEnemy()
    {
        base.RegisterEnemy(loversView);
    }
}
