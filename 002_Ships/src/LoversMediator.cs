/*
 * Fetches this object's LoversView at registration and wires it into the shared enemy handling.
 */
using UnityEngine;

public class LoversMediator : BaseLoversMediator
{
    public override void OnRegister()
    {
        loversView = GetComponent<LoversView>();
        base.OnRegister();
        RegisterEnemy();
    }
}
