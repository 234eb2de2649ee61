/*
 * Sets the Condemnation view before base OnRegister and RegisterPower run.
 */
using UnityEngine;

public class CondemnationMediator : BaseCondemnationMediator
{
    public override void OnRegister()
    {
        view = GetComponent<Weapons.Condemnation>();
        base.OnRegister();

        RegisterPower();
    }
}
