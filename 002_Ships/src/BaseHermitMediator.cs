/*
 * Holds the typed HermitView and hands it to the shared enemy registration.
 */
using UnityEngine;

public class BaseHermitMediator : BaseEnemyMediator
{
    protected HermitView hermitView;

    protected virtual void RegisterEnemy()
    {
        base.RegisterEnemy(hermitView);
    }
}
