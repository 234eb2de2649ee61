/*
 * Registers this object's MagicianView, then calls OnReuse so the first spawn also counts.
 */
using UnityEngine;

public class MagicianMediator : BaseMagicianMediator
{
    public override void OnRegister()
    {
        magicianView = GetComponent<MagicianView>();
        base.OnRegister();
        RegisterEnemy();
        OnReuse();
    }
}
