/*
 * A weapon view that holds star settings, a bullet, a stat and a list of debuffed stats. A static
 * accessor returns the changer of whichever instance ran Awake last. Every DebuffedStat reads its
 * changer through that accessor, so they all share one changer. Each also carries a removed flag
 * that can only be set.
 */
using System.Collections.Generic;
using static Settings.DroneSettings;
using Ships;
using UnityEngine;
using Weapons;

[RequireComponent(typeof(StarWeaponMediator))]
public class StarWeaponView : Weapon
{
    
    private static StarWeaponView instance;

    public StarSettings _settings;
    public EnemyProjectile bullet;
    public List<DebuffedStat> stackCount;
    public RoleSystem.Stat stat;
    public RoleSystem.IStatChanger changer;
    
    public static RoleSystem.IStatChanger Changer
    {
        get { return instance.changer; }
    }

    public override bool isAdditionalAction { get { return true; } }

    protected void Awake()
    {
        instance = this;
    }

    public class DebuffedStat {
        public RoleSystem.IStatChanger changer { get { return StarWeaponView.Changer; } }
        
        public bool isRemoved { get; private set; }

        public void SetRemoved()
        {
            isRemoved = true;
        }
    }
}
