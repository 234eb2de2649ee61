/*
 * Enemy holding inspector links to a debuff HUD, its count text and the player ship. Its setup
 * override runs the base Enemy setup first, then keeps the magician weapon settings from the
 * passed DroneSettings.
 */
using UnityEngine;
using Ships;
using RoleSystem;
using static Ships.EnemyMovement;
using Settings;

public class MagicianView : Enemy
{
    public GameObject debuffHUD;
    public UnityEngine.UI.Text hudCount;

    public Ship playerShip;

    public DroneSettings.SimpleArcWeaponSettings _settings;

    public override void SetUp(ISpeedModifier speedChanger, IStatChanger damageChanger, IStatChanger healthChanger, IStatChanger attackSpeedChanger, DroneSettings settings, SFXManager sfxManager, EnemyColor color)
    {
        base.SetUp(speedChanger, damageChanger, healthChanger, attackSpeedChanger, settings, sfxManager, color);

        _settings = settings.magician;
    }
}
