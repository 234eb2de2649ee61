/*
 * Sets the Piligrim view before base OnRegister and RegisterPower run.
 */
using UnityEngine;

public class PiligrimMediator : BasePiligrimMediator
{
    public override void OnRegister()
    {
        view = GetComponent<Weapons.Piligrim>();
        base.OnRegister();

        RegisterPower();
    }
}
