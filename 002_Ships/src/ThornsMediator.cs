/*
 * Sets the Thorns view before base OnRegister and RegisterPower run.
 */
using UnityEngine;

public class ThornsMediator : BaseThornsMediator
{
    public override void OnRegister()
    {
        view = GetComponent<Weapons.Thorns>();
        base.OnRegister();

        RegisterPower();
    }
}
