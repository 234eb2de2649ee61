/*
 * Sets the Tithe view before base OnRegister and RegisterPower run.
 */
using UnityEngine;

public class TitheMediator : BaseTitheMediator
{
    public override void OnRegister()
    {
        view = GetComponent<Tithe>();
        base.OnRegister();

        RegisterPower();
    }
}
