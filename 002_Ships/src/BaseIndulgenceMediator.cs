/*
 * Gives the ship repeating immunity windows through the Indulgence dominion. StartRegister finds
 * or builds an ImmuneEffect child holding one particle effect per fighter sprite, adds an Armor
 * changer and starts the Immune loop. OnReuse starts the loop again.
 */
using RoleSystem;
using Ships;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BaseIndulgenceMediator : BaseDominionMediator
{
    protected Indulgence indulgence;

    protected override void StartRegister()
    {
        base.StartRegister();

        indulgence.ship = indulgence.GetComponent<Ship>();

        if (!indulgence.ImmuneEffect)
        {
            // An existing child named ImmuneEffect is reused; otherwise one is built and left
            // inactive until immunity shows it.
            if (!indulgence.transform.Find("ImmuneEffect"))
            {
                indulgence.ImmuneEffect = new GameObject("ImmuneEffect");
                indulgence.ImmuneEffect.transform.SetParent(indulgence.transform);
                indulgence.buffEffect = Combat.Manager._settings.effectManager.manager.GetEffectByName("ImmuneEffectSR", EffectManager.EffectHolder.Player);
                foreach (var spRend in indulgence.ship.fighter.GetComponentsInChildren<SpriteRenderer>())
                {
                    // Each copy's particle shape is bound to one fighter sprite, but only when
                    // that copy's shape module is enabled.
                    var pShape = Instantiate(indulgence.buffEffect, indulgence.ImmuneEffect.transform).GetComponent<ParticleSystem>().shape;
                    if (pShape.enabled)
                    {
                        pShape.spriteRenderer = spRend;
                    }
                }

                indulgence.ImmuneEffect.SetActive(false);
            }
            else
            {
                indulgence.ImmuneEffect = indulgence.transform.Find("ImmuneEffect").gameObject;
            }
        }
        indulgence.roleSystem.ShipStats[RoleSystem.RoleSystemInstance.CalculatedStats.Armor.ToString()].AddChangerOnTop(new RoleSystem.StatChanger(indulgence.settings.indulgence.resistanceToDamage, count: 1));

        StartCoroutine(Immune());
    }

    protected override void OnReuse()
    {
        base.OnReuse();

        StartCoroutine(Immune());
    }

    private IEnumerator Immune()
    {

        while (true)
        {
            yield return new WaitForSeconds(indulgence.settings.indulgence.reloadImmuneTime);


            var buff = new AddBuffVO(indulgence.settings.indulgence.immuneTime);

            ship.AddBuffTimeSignal.Dispatch(buff);
            // buff.time is read after the dispatch, so it holds any change made by listeners, and
            // the stat bonus is added on top. Example: immuneTime 3 left at 3, multiplier 0.5 and
            // stat 2 give 3 + 3 × 0.5 × 2 = 6 seconds.
            var timeToShow = buff.time + (indulgence.settings.indulgence.immuneTime * indulgence.settings.indulgence.multiplyAdditionalTime * indulgence.roleSystem.GetStat(indulgence.settings.indulgence.additionalTimeStat));
            Combat.ImmuneDamageShipBuff.AddImmune(indulgence.ship, indulgence.ImmuneEffect, timeToShow);
            yield return new WaitForSeconds(timeToShow);
        }
    }
}
