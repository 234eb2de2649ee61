/*
 * Holds the empress weapon's settings, an effect object and a reference to a drones ship.
 */
using Settings;

using UnityEngine;
using Weapons;

public class EmpressWeaponView : Weapon
{
    public DroneSettings.EmpressSettings _settings;
    public GameObject effect;
    public DronesShip drones;
    public override bool isAdditionalAction { get { return false; } }
}
