/*
 * Fetches the AndTheyShallBow component from this object, runs base registration, then passes it
 * to RegisterAct, which leads to the act starting.
 */
using Ships;
using Acts;
using static Acts.ActsSettings;
using UnityEngine;
using Settings;

public class AndTheyShallBowMediator : BaseAndTheyShallBowMediator
{
    public override void OnRegister()
    {
        andTheyShallBow = GetComponent<AndTheyShallBow>();
        base.OnRegister();
        RegisterAct(andTheyShallBow);
    }
}
