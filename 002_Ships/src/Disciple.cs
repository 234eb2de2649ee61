using Souls;
using Levels;
using Items;
using UnityEngine;
using VinomaEngine;
using Souls.SoulsSettings;
using CustomizationTools;
using Ships;
using Observers;

[RequireComponent(typeof(DiscipleMediator))]
public class Disciple : Soul {
    public DiscipleSettings settings;
    public LayerMask mask;
    public float damageDelay;
    public GameObject effect;
    /// <summary>
    /// Queried from colorHUD on each read, so colorHUD must be assigned first.
    /// </summary>
    public EnemyColor nextColor => colorHUD.GetNextColor();
    public ColorHUD colorHUD;
    public int index = -1;
}
