/*
 * Sets the Parable view before base OnRegister and RegisterPower run.
 */
using UnityEngine;

public class ParableMediator : BaseParableMediator
{
    public override void OnRegister()
    {
        view = GetComponent<Weapons.Parable>();
        base.OnRegister();

        RegisterPower();
    }
}
