/*
 * Fetches this object's StarView at registration and wires it into the shared enemy handling.
 */
using UnityEngine;

public class StarMediator : BaseStarMediator
{
    public override void OnRegister()
    {
        starView = GetComponent<StarView>();
        base.OnRegister();
        RegisterEnemy();
    }
}
