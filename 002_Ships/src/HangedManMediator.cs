/*
 * Fetches this object's HangedManView at registration and wires it into the shared enemy handling.
 */
using UnityEngine;

public class HangedManMediator : BaseHangedManMediator
{
    public override void OnRegister()
    {
        hangedManView = GetComponent<HangedManView>();
        base.OnRegister();
        RegisterEnemy();
    }
}
