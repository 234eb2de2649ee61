/*
 * Fetches the Assassination component from this object, runs base registration, then registers it
 * as this mediator's act.
 */
using Ships;
using Acts;
using UnityEngine;
using RoleSystem;

public class AssassinationMediator : BaseAssassinationMediator
{
    public override void OnRegister()
    {
        assassination = GetComponent<Assassination>();
        base.OnRegister();
        RegisterAct(assassination);
    }
}
