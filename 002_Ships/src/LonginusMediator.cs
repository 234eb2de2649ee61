/*
 * Sets the Longinus view before base OnRegister and RegisterPower run.
 */
using UnityEngine;

public class LonginusMediator : BaseLonginusMediator
{
    public override void OnRegister()
    {
        view = GetComponent<Weapons.Longinus>();
        base.OnRegister();

        RegisterPower();
    }
}
