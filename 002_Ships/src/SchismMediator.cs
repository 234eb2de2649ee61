/*
 * Sets the Schism view before base OnRegister and RegisterPower run.
 */
using UnityEngine;

public class SchismMediator : BaseSchismMediator
{
    public override void OnRegister()
    {
        view = GetComponent<Weapons.Schism>();
        base.OnRegister();

        RegisterPower();
    }
}
