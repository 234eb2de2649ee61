/*
 * Fetches this object's TemperanceView at registration and wires it into the shared enemy
 * handling.
 */
using UnityEngine;

public class TemperanceMediator : BaseTemperanceMediator
{
    public override void OnRegister()
    {
        temperanceView = GetComponent<TemperanceView>();
        base.OnRegister();
        RegisterEnemy();
    }
}
