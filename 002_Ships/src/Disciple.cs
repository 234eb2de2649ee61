/*
 * Holds configuration for a Soul subclass; its next color is read live from the assigned HUD.
 */
using Souls;
using UnityEngine;
using VinomaEngine;
using static Souls.SoulsSettings;
using Ships;

[RequireComponent(typeof(DiscipleMediator))]
public class Disciple : Soul {
    public DiscipleSettings settings;
    public LayerMask mask;
    public float damageDelay;
    public GameObject effect;
    /// <summary>
    /// Queries colorHUD on every read, so colorHUD must be assigned first.
    /// </summary>
    public EnemyColor nextColor => colorHUD.GetNextColor();
    public ColorHUD colorHUD;
    public int index = -1;
}
