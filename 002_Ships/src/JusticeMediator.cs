/*
 * Fetches this object's JusticeView at registration and wires it into the shared enemy handling.
 */
using UnityEngine;

public class JusticeMediator : BaseJusticeMediator
{
    public override void OnRegister()
    {
        justiceView = GetComponent<JusticeView>();
        base.OnRegister();
        RegisterEnemy();
    }
}
