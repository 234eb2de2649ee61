/*
 * Sets the Exodus view before base OnRegister and RegisterPower run.
 */
using UnityEngine;

public class ExodusMediator : BaseExodusMediator
{
    public override void OnRegister()
    {
        view = GetComponent<Weapons.Exodus>();
        base.OnRegister();

        RegisterPower();
    }
}
