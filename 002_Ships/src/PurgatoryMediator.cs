/*
 * Sets the Purgatory view before base OnRegister and RegisterPower run.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PurgatoryMediator : BasePurgatoryMediator
{
    public override void OnRegister()
    {
        view = GetComponent<Purgatory>();
        base.OnRegister();

        RegisterPower();
    }
}
