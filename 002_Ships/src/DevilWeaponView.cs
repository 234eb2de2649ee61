/*
 * Holds the devil weapon's settings, firing angle and immunity state, and relays immunity changes
 * through ImmuneSignal to its mediator.
 */
using Ships;
using Settings;
using UnityEngine;
using UnityEngine.UI;
using Weapons;

public class DevilWeaponView : Weapon
{
    private HealthPoint _hp;
    public HealthPoint hp
    {
        get
        {
            // Looks up HealthPoint on each access until one is found, then keeps it.
            if(_hp == null)
            {
                _hp = GetComponent<HealthPoint>();
            }
            return _hp;
        }
    }

    public DroneSettings.DevilSettings _settings;
    public float currentAngle;

    public bool isImmune;
    public GameObject immuneEffect;
    
    public override bool isAdditionalAction { get { return false; } }

    public void ImmuneDamage(bool isImmune)
    {
        ImmuneSignal.Dispatch(isImmune);
    }
    public Signal<bool> ImmuneSignal = new Signal<bool>();
}
