/*
 * Describes one damage event. The second constructor also sets effectHolder; the first leaves it
 * at its default, and fire starts false.
 */
using Ships;
using UnityEngine;

public class TakeDamageVO
{
    public float damage;
    public bool fire;
    public GameObject taker;
    public GameObject attacker;
    public bool ignoreArmor;
    public string nameGun;
    public EffectManager.EffectHolder effectHolder;

    /// <summary>
    /// Listeners can change damage in place, as ThickInterference does, so later handlers see the
    /// changed value.
    /// </summary>
    public TakeDamageVO(GameObject attacker, GameObject taker, float damage, bool ignoreArmor = false, string nameGun = "")
    {
        this.attacker = attacker;
        this.taker = taker;
        this.damage = damage;
        this.ignoreArmor = ignoreArmor;
        this.nameGun = nameGun;
    }
    
    /// <summary>
    /// Same as the first, plus the side whose effect applies.
    /// </summary>
    public TakeDamageVO(GameObject attacker, GameObject taker, float damage, EffectManager.EffectHolder effectHolder, bool ignoreArmor = false, string nameGun = "")
    {
        this.attacker = attacker;
        this.taker = taker;
        this.damage = damage;
        this.ignoreArmor = ignoreArmor;
        this.nameGun = nameGun;
        this.effectHolder = effectHolder;
    }
}
