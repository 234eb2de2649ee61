/*
 * Fetches this object's HermitView at registration and wires it into the shared enemy handling.
 */
using UnityEngine;

public class HermitMediator : BaseHermitMediator
{
    public override void OnRegister()
    {
        hermitView = GetComponent<HermitView>();
        base.OnRegister();
        RegisterEnemy();
    }
}
