/*
 * Soul data for Humility: settings, debuff time, speed modifier, enemy mask and prefabs. As a fire
 * modifier, Modify always returns CannotFire.
 */
using UnityEngine;

[RequireComponent(typeof(HumilityMediator))]
public class Humility : Souls.Soul, Ships.IFIreModifier
{
    [HideInInspector]
    public Souls.SoulsSettings.HumilitySettings settings;

    public float debuffTime;

    public Ships.EnemyMovement.ISpeedModifier changer;

    public LayerMask enemyMask;

    public GameObject buffPrefab, silentEffectPrefab;

    public Ships.Enemy.FireModes Modify() => Ships.Enemy.FireModes.CannotFire;
}
