/*
 * Fetches this object's ChariotView at registration and wires it into the shared enemy handling.
 */
using UnityEngine;

public class ChariotMediator : BaseChariotMediator
{
    public override void OnRegister()
    {
        chariotView = GetComponent<ChariotView>();
        base.OnRegister();
        RegisterEnemy();
    }
}
