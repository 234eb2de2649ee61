/*
 * Holds the typed JusticeView and hands it to the shared enemy registration.
 */
using UnityEngine;

public class BaseJusticeMediator : BaseEnemyMediator
{
    protected JusticeView justiceView;

    protected virtual void RegisterEnemy()
    {
        base.RegisterEnemy(justiceView);
    }
}
