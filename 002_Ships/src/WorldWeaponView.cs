/*
 * Stores the world drone's settings and player ship, the debuff duration returned when the debuff
 * is applied, and the starfield controller with the speed and update time captured at
 * registration.
 */
using Settings;
using Weapons;
using Ships;

public class WorldWeaponView : Weapon
{
    public DroneSettings.WorldSettings _settings;
    public  Ships.Effect                currentEffect;
    public  UnityEngine.GameObject      debuffEffect;
    public  float                       debuffTime;
    public  Ship                        playerShip;
    public  StarfieldMainController     starfieldController;
    public  float                       starfieldSpeed;
    public  float                       starfieldTimeUpdate;

    public override bool isAdditionalAction => false;
}
