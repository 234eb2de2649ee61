
/*
 * Holds the Emperor weapon's beam and buff effects, the target player ship and the stopShoot
 * action, and turns DestroyPlayerShip into a signal for its mediator.
 */
using UnityEngine;

using Weapons;
using Ships;

public class EmperorWeaponView : Weapon
{
    public GameObject beamEffect;
    public GameObject buffEffect;

    public AudioSource penanceBeam;

    public Ship playerShip;

    public System.Action stopShoot;
       
    public override bool isAdditionalAction { get { return false; } }

    public void DestroyPlayerShip()
    {
        DestroyPlayerShipSignal.Dispatch();
    }

    public Signal DestroyPlayerShipSignal = new Signal();
}
