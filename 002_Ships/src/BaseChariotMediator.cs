/*
 * Holds the typed ChariotView and hands it to the shared enemy registration.
 */
using UnityEngine;

public class BaseChariotMediator : BaseEnemyMediator
{
    protected ChariotView chariotView;

    protected virtual void RegisterEnemy()
    {
        base.RegisterEnemy(chariotView);
    }
}
