/*
 * Fetches this object's Anathema, runs base registration, then registers it as a dominion.
 */
using UnityEngine;

public class AnathemaMediator : BaseAnathemaMediator
{
    public override void OnRegister()
    {
        anathema = GetComponent<Dominions.Anathema>();
        base.OnRegister();
        RegisterDominion(anathema);
    }
}
