/*
 * Applies the Messiah throne settings. It adds an armor changer and makes sure an ImmuneEffect
 * object exists under the throne. It then starts the ship recovery command with the recover count,
 * the combat signals, that effect and a duration extended by a stat-scaled bonus.
 */
using Settings;
using RoleSystem;
using System;
using Thrones;
using UnityEngine;
using Ships;

public class BaseMessiahMediator : BaseThroneMediator
{
    protected Messiah view;

    protected virtual void RegisterThrone()
    {
        base.RegisterThrone(view);
    }

    protected override void GetAdditionalSettings(ThroneSettings settings)
    {
        view._settings = settings.messiah;

        view.roleSystem.ShipStats[RoleSystemInstance.CalculatedStats.Armor.ToString()].AddChangerOnTop(
            new StatChanger(view._settings.resistanceToDamage, false, 1));

        // Built only once: an existing child named ImmuneEffect is reused instead of creating a
        // second one.
        if (view.ImmuneEffect == null)
        {
            if (view.transform.Find("ImmuneEffect") == null)
            {
                view.ImmuneEffect = new GameObject("ImmuneEffect");
                view.ImmuneEffect.transform.SetParent(view.transform);

                view.buffEffect = Combat.Manager._settings.effectManager.manager.GetEffectByName(
                    "ImmuneEffectSR", EffectManager.EffectHolder.Player);

                // Creates one particle effect per SpriteRenderer under the fighter, each shaped to
                // its sprite when the shape module is enabled; the holder object starts inactive.
                foreach (var item in view.ship.fighter.GetComponentsInChildren<SpriteRenderer>())
                {
                    var shape = UnityEngine.Object.Instantiate(view.buffEffect, view.ImmuneEffect.transform).GetComponent<ParticleSystem>().shape;
                    if (shape.enabled)
                    {
                        shape.spriteRenderer = item;
                    }
                }
                view.ImmuneEffect.SetActive(false);
            }
            else
            {
                view.ImmuneEffect = view.transform.Find("ImmuneEffect").gameObject;
            }
        }

        // For example, immuneTime 2, additionalTimePercent 0.1 and a stat of 5 give 1, so the
        // command gets a duration of 3.
        var additionalTime = view._settings.immuneTime * view._settings.additionalTimePercent *
                view.roleSystem.GetStat(view._settings.additionalTimeStat);

        RecoverShipCommand.instance.Start(
                        view.ship, view._settings.recoverHealthCount,
                        Combat.PlayerDeathSignal, Combat.LoseSignal, Combat.ImmuneDamageShipBuff,
                        view.ImmuneEffect, view._settings.immuneTime + additionalTime);
    }

    protected override void AdditionalMovingOne()
    {
    }
    protected override void AdditionalMovingTwo()
    {
    }
}
