/*
 * Sets the Communion view before base OnRegister and RegisterPower run.
 */
using UnityEngine;

public class CommunionMediator : BaseCommunionMediator
{
    public override void OnRegister()
    {
        view = GetComponent<Weapons.Communion>();
        base.OnRegister();

        RegisterPower();
    }
}
