/*
 * Sets the Gehenna view before base OnRegister and RegisterPower run.
 */
using UnityEngine;

public class GehennaMediator : BaseGehennaMediator
{
    public override void OnRegister()
    {
        view = GetComponent<Weapons.Gehenna>();
        base.OnRegister();

        RegisterPower();
    }
}
