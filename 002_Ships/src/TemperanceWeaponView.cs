/*
 * A Magician-based weapon view that adds Temperance settings and a reference to its ship.
 */
using static Settings.DroneSettings;
using UnityEngine;
using UnityEngine.UI;
using Weapons;
using Ships;

[RequireComponent(typeof(TemperanceWeaponMediator))]
public class TemperanceWeaponView : MagicianWeaponView
{
    public TemperanceSettings settings;
    public Ship ship;
}
