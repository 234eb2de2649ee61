/*
 * Binds the Apparition component as the view before base registration runs, then registers it as
 * the power.
 */
using Achievements;
using Ships;
using UnityEngine;
using UnityEngine.UI;
using Weapons;

public class ApparitionMediator : BaseApparitionMediator
{
    public override void OnRegister()
    {
        view = GetComponent<Apparition>();
        base.OnRegister();
        RegisterPower();
    }
}
