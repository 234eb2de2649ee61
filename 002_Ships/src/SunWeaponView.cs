/*
 * Holds the state the sun mediator shares: settings, beam effect, player ship, and the
 * onAlterDeShoot teardown action filled while a beam is active.
 */
using System;
using Settings;
using UnityEngine;
using Weapons;
using Ships;

public class SunWeaponView: Weapon
{
    public DroneSettings.SunSettings        _settings;
    public GameObject             beamEffect;
    public Action                 onAlterDeShoot;
    public AudioSource            penanceBeam;
    public Ship                   playerShip;
    public override bool isAdditionalAction => false;
}
