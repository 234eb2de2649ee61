/*
 * Holds the typed HangedManView and hands it to the shared enemy registration.
 */
using UnityEngine;

public class BaseHangedManMediator : BaseEnemyMediator
{
    protected HangedManView hangedManView;

    protected virtual void RegisterEnemy()
    {
        base.RegisterEnemy(hangedManView);
    }
}
