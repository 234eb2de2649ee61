/*
 * Enemy that keeps a hoar crystal: it sets hoar, then swaps setNewCrystal for an empty delegate so
 * later color changes do nothing. SetUp configures stats, movement and weapon from drone settings
 * matched to the object's name.
 */
using System.Collections.Generic;
using UnityEngine;

public class TemperanceView : Ships.Enemy
{
    protected override void Start()
    {
        base.Start();
        setNewCrystal(EnemyColor.hoar);
        setNewCrystal = color => { };
    }

    public override void SetUp(Ships.EnemyMovement.ISpeedModifier speedChanger, RoleSystem.IStatChanger damageChanger, RoleSystem.IStatChanger healthChanger, RoleSystem.IStatChanger attackSpeedChanger, Settings.DroneSettings settings, SFXManager sfxManager, EnemyColor color)
    {

        shootModifiers = new List<Ships.IFIreModifier>();
        effectsOnShip = new List<Ships.IEffectOnShip>();
        buffCloseConditions = new List<System.Action>();
        // The name before "(" picks the settings, so "Temperance(Clone)" gives "Temperance"; a
        // name matching no Drones member makes Enum.Parse throw.
        Settings.DroneSettings.Drone drone = settings.GetSettings((Settings.DroneSettings.Drones)System.Enum.Parse(typeof(Settings.DroneSettings.Drones), name.Split('(')[0]));

        setNewCrystal(EnemyColor.hoar);

        roleSystem = gameObject.GetComponent<RoleSystem.RoleSystemInstance>();

        StartCoroutine(CreateRoleSys(drone, damageChanger, healthChanger, attackSpeedChanger));


        // Adds EnemyMovement if missing so the speed modifier below has a target.
        if (gameObject.GetComponent<Ships.EnemyMovement>() == null)
        {
            gameObject.AddComponent<Ships.EnemyMovement>();
        }

        gameObject.GetComponent<Ships.EnemyMovement>().AddSpeedModifier(speedChanger);

        stayWhenHitAnotherEnemy = new SpeedModifier(0, gameObject);

        weapon = GetComponent<Weapons.Weapon>();
        weapon.SetUp(drone, sfxManager);
    }

    public override void OnObjectReuse()
    {
        base.OnObjectReuse();

        // Pooled objects get hoar and the empty delegate again after reuse.
        if (inPool)
        {
            setNewCrystal(EnemyColor.hoar);
            setNewCrystal = color => { };
        }
    }
}
