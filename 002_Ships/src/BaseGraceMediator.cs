/*
 * Sets up the Grace dominion, which can cancel damage to the player by spending spirit.
 * StartRegister puts the first child sprite on the Player layer, caches the HUD manager and the
 * block sound, and adds an Armor changer. It also hooks ResetDamage onto both damage signals.
 */
using Ships;
using SimpleSRP;
using UnityEngine;

public class BaseGraceMediator : BaseDominionMediator
{
    protected Dominions.Grace grace;

    protected virtual void RegisterDominion(Dominions.Grace view)
    {
        grace = view;
        RegisterShield(view);
    }

    protected override void StartRegister()
    {
        base.StartRegister();
        grace.manager = FindObjectOfType<HUDManager>();

        SpriteRenderer sRend = GetComponentInChildren<SpriteRenderer>();
        sRend.sortingLayerName = "Player";
        sRend.sortingOrder = 1;
        grace.graceBlock = Common.manager.SFXManager.playerSpecial.dominionsSFX.graceBlock;

        Combat.Manager.damageManager.playerTakenDamageSignal.AddListenerTop(ResetDamage);
        Combat.Manager.damageManager.playerTakenSpecialDamageSignal.AddListenerTop(ResetDamage);
        grace.roleSystem.ShipStats[RoleSystem.RoleSystemInstance.CalculatedStats.Armor.ToString()].AddChangerOnTop(new RoleSystem.StatChanger(grace.settings.grace.resistanceToDamage, count: 1));
    }

    private void ResetDamage(TakeDamageVO takeDamageVO)
    {
        // Damage is zeroed only while Grace's health point is enabled and TakeDamageBySpirit
        // succeeds for the configured spirit count; the HUD then shows a white 0 label.
        if (grace.healthPoint.enabled && Combat.Manager.damageManager.TakeDamageBySpirit(grace.settings.grace.spiritCount))
        {
            takeDamageVO.damage = 0;
            Common.manager.SFXManager.PlaySound(grace.graceBlock);
            new Ships.Effect(grace.settings.grace.GraceEffect).StartEffect(grace.transform.position, 1, transform);
            grace.manager.AddDamageLabel(transform.position, 0, 1, Color.white);
        }
    }
}
