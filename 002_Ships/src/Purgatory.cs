/*
 * Holds the Purgatory power's state for its mediator: settings, EX hooks, color HUD, cloud
 * bookkeeping, current soul and beam audio. MainShoot and AlternativeShoot each dispatch a new
 * ProjectileVO on their signal and return whatever projectile a listener stored in it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;
using Weapons;
using InControl;
using static Combat;
using Ships;
using RoleSystem;
using static Common;

[RequireComponent(typeof(PurgatoryMediator))]
public class Purgatory : Power
{
    public Action alterEX;
    public Func<Enemy, float, float> alterEXFunc;
    public WeaponSetup.AdditionalPurgatory settings;

    public ColorHUD colorHUD;
    public float percentForEX;
    public AudioClip mainMatchHit;
    public List<Collider2D> wasInsideCloud;
    public bool isCloudInstantiateThisFrame;
    public LayerMask enemyMask;
    public Projectile cloudInstance;
    public Souls.Soul currentSoul;

    public GameObject beamEffect;
    public AudioSource penanceBeam;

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

    /// <summary>
    /// Each read takes the HUD's next color, so repeated reads may return different colors.
    /// </summary>
    public EnemyColor getMainColor => colorHUD.GetNextColor();
}
