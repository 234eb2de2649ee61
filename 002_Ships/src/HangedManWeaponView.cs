/*
 * Holds the hanged man drone's weapon state: the enemies it buffs, its enemy layer mask, the
 * current effect, a reset coroutine handle and status flags. isAdditionalAction is true, unlike
 * the Hermit, Lovers, Sun and World views.
 */
using System.Collections.Generic;
using Settings;
using UnityEngine;
using Weapons;

public class HangedManWeaponView: Weapon
{
    public GameObject                  addDamageEffect;
    public AudioSource                 addDamageSFX;
    public List<Weapon>                buffEnemies;
    public Ships.Effect                currentEffect;
    public LayerMask                   enemyMask;
    public bool                        isCoroutineStarted;
    public bool                        isEnabled = true;
    public Coroutine                   resetCoroutine;
    public DroneSettings.HangedMangSettings settings;

    public override bool isAdditionalAction => true;
}
