/*
 * Plain data holder for the judgment weapon: its settings, shot position, distance damage percent,
 * projectile speed and the player ship.
 */
using Settings;

using UnityEngine;
using Weapons;
using Ships;

public class JudgmentWeaponView : Weapon
{
    public Settings.DroneSettings.JudgmentSettings _settings;
    public override bool isAdditionalAction { get { return false; } }
    public float currentPosShot;
    public float percentDamageForDistancePlayer;
    public float projectileSpeed;
    public Ship playerShip;
}
