/*
 * Fetches this object's KnaveView at registration and wires it into the shared enemy handling.
 */
using UnityEngine;

public class KnaveMediator : BaseKnaveMediator
{
    public override void OnRegister()
    {
        knaveView = GetComponent<KnaveView>();
        base.OnRegister();
        RegisterEnemy();
    }
}
