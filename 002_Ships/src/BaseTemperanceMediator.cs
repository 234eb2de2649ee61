/*
 * Holds the typed TemperanceView and hands it to the shared enemy registration.
 */
using UnityEngine;

public class BaseTemperanceMediator : BaseEnemyMediator
{
    protected TemperanceView temperanceView;

    protected virtual void RegisterEnemy()
    {
        base.RegisterEnemy(temperanceView);
    }
}
