/*
 * Holds the Tithe power's state that BaseTitheMediator fills and reads: settings, EX delegates,
 * the color HUD, the current cloud and its once-per-shot flag. MainShoot and AlternativeShoot each
 * dispatch a new ProjectileVO on their signal and return the projectile the mediator put in it.
 */
using System;
using System.Collections.Generic;
using Weapons;
using InControl;
using UnityEngine;
using static Common;
using static Combat;
using Ships;
using RoleSystem;

[RequireComponent(typeof(TitheMediator))]
public class Tithe : Weapons.Power
{
    public WeaponSetup.AdditionalTithe settings;

    public Action<Enemy> mainEX;
    public Action alterEX;
    public GameObject beamEffect;
    
    public AudioSource penanceBeam;

    public List<Collider2D> wasInsideCloud;

    public LayerMask enemyMask;
    public HealthPoint healthPoint;
    public Dictionary<GameObject, Queue<GameObject>> debuffedShips;

    public Projectile cloudInstance;
    public bool isCloudInstantiateThisFrame;

    /// <summary>
    /// Each read advances the HUD to its next color, so callers read it once per shot.
    /// </summary>
    public EnemyColor getColor => hud.GetNextColor();
    public ColorHUD hud;
    public override Projectile MainShoot()
    {
        var vo = new ProjectileVO();
        MainShootSignal.Dispatch(vo);
        return vo.projectile;
    }

    public override Projectile AlternativeShoot()
    {
        var vo = new ProjectileVO();
        AlternativeShootSignal.Dispatch(vo);
        return vo.projectile;
    }
    
    
}
