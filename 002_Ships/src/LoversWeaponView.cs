/*
 * Holds the lovers drone's weapon state: aim angle, crystal sprite, effects, immunity flag and
 * ImmuneSignal. RequireComponent makes Unity add a LoversWeaponMediator alongside this view.
 */
using Settings;
using Ships;
using UnityEngine;
using Weapons;

[RequireComponent(typeof(LoversWeaponMediator))]
public class LoversWeaponView: Weapon
{
    public SpriteRenderer             crystalRend;
    private HealthPoint _hp;
    public float                      currentAngle;
    public Effect                     effect;
    public bool                       isImmune;
    public Signal<bool>               ImmuneSignal = new Signal<bool>();
    public DroneSettings.LoversSettings             settings;
    public GameObject                 immuneEffect;
    public HealthPoint hp
    {
        get
        {
            // HealthPoint is fetched on first access and cached. While none is found, _hp stays
            // null, so the lookup repeats on every access.
            if (_hp == null)
            {
                _hp = GetComponent<HealthPoint>();
            }
            return _hp;
        }
    }

    public override bool isAdditionalAction => false;

    /// <summary>
    /// Only dispatches the signal; the isImmune field is not changed here.
    /// </summary>
    public void ImmuneDamage(bool isImmune)
    {
        ImmuneSignal.Dispatch(isImmune);
    }
}
