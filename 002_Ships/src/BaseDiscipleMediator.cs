/*
 * Casts a ray 10 units upward from the ship against the Enemy layer and recolours the enemies it
 * hits. Each hit is put into a pool three times and entries are drawn at random every 0.1 seconds,
 * so an enemy can receive up to three effect particles. Each particle flies to its enemy over
 * damageDelay seconds with a sideways wobble, then sets the enemy's crystal to the colour read
 * when the spell fired. AdditionalSettings supplies settings, colour HUD, mask, effect and the
 * 2-second delay.
 */
using Ships;
using SFX;
using Souls;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BaseDiscipleMediator : BaseSoulMediator
{
    protected Disciple view;
    protected override float baseSoulDamage => view.settings.baseDamage;

    /// <summary>
    /// 	In writer
    /// </summary>
    protected virtual void RegisterSoul()
    {
        base.RegisterSoul(view);
    }

    /// <summary>
    /// 	Sets the settings.
    /// </summary>
    protected override void AdditionalSettings(SoulsSettings settings)
    {
        view.settings = settings.disciple;
        view.colorHUD = GameObject.FindObjectOfType<HUDManager>().AddColorHUDComponent();
        view.mask = LayerMask.GetMask("Enemy");

        view.effect = Combat.Manager._settings.effectManager.manager.GetEffectByName("PleaderEffect", EffectManager.EffectHolder.Player);

        view.damageDelay = 2.0f;
    }

    /// <summary>
    /// 	Determines the ability as "True" and Переводит ее в режим обработки.
    /// </summary>
    protected override void Fire()
    {
        // The colour is read once at fire time, so every particle of this cast applies the same
        // colour.
        EnemyColor nextColor = view.nextColor;

        var hits = Physics2D.RaycastAll(transform.position, Vector2.up, 10.0f, view.mask);

        StartCoroutine(Shots(hits, nextColor));
    }

    protected override void SoulFire()
    {
        if (view.ship.blockEquipment[view.GetType().ToString()]
                   || !Combat.Manager.damageManager.TakeDamageBySpirit(view.settings.cost,
                    view.isSpellUseStructure, view.spellMultyCount))
            return;

        base.SoulFire();
    }


    private IEnumerator Shots(RaycastHit2D[] hits, EnemyColor color)
    {
        // For example, 2 enemies hit give 6 entries and 6 draws, taking about 0.6 seconds; each
        // draw removes its entry, so the counter and the list size stay equal.
        var particlesCount = hits.Length * 3;

        var hitList = new List<RaycastHit2D>();

        for (int i = 0; i < 3; i++)
            hitList.AddRange(hits);

        while (particlesCount > 0)
        {
            var random = Random.Range(0, hitList.Count);

            // Entries whose enemy has since died (destroyed, or back in the pool inactive) are
            // skipped but still count.
            if (hitList[random].collider && hitList[random].collider.gameObject.activeInHierarchy)
            {
                view.enemyFormation.ApplyAction(hitList[random].collider.gameObject, 
                    (en) => StartCoroutine(Hit(en, view.damageDelay, color)));
            }

            particlesCount--;
            hitList.RemoveAt(random);

            yield return new WaitForSeconds(0.1f);
        }
    }

    private IEnumerator Hit(Enemy enemy, float delay, EnemyColor newColor)
    {
        var effectInstance = new PermanentEffect(view.effect);

        var effect = effectInstance.StartEffect(transform.position, null);

        var effectTransform = effect.transform;

        float time = 0;

        float firstAngle = Random.Range(-3.5f, 3.5f);
        var secAngle = Random.Range(-3.5f, 3.5f);

        // With a delay of 2, the phase boundaries are at 0.5, 1 and 1.5 seconds, splitting the
        // sideways motion into three phases.
        float quarterTime = 0.25f * delay;
        var halfTime = quarterTime * 2;
        var thirdQuarterTime = quarterTime * 3;

        Vector3 startPos = transform.position;

        Color abstractColor = ColorGiver.GetColor(newColor);
        Color coreColor = Color.Lerp(abstractColor, Color.white, 1.0f / 3);
        // Blends toward white by one third and two thirds; _TintColor gets the one-third blend and
        // _CoreColor gets the two-thirds blend.
        var TintColor = Color.Lerp( abstractColor, Color.white, 2.0f / 3);

        foreach(var material in effectInstance.effect.transform.GetComponentsInChildren<Renderer>())
        {
            var mat = material.material;

            mat.SetColor("_TintColor", coreColor);
            mat.SetColor("_CoreColor", TintColor);
        }


        // The flight ends early if the enemy is destroyed.
        while (time < delay && enemy)
        {
            // Squared progress makes the particle start slowly and speed up, while it follows the
            // enemy's current position every frame.
            effectTransform.position = Vector3.Lerp(startPos, enemy.transform.position, Mathf.Pow(time / delay, 2));

            if (time < quarterTime)
            {
                // The sideways offset moves from 0 to firstAngle in the first quarter, from
                // firstAngle to secAngle over the middle half, and from secAngle back to 0 in the
                // last quarter, each eased by a fourth power.
                effectTransform.position +=
                    Vector3.right * Mathf.Lerp(0, firstAngle, Mathf.Pow(time / quarterTime, 4));
            }
            else
            {
                if (time < thirdQuarterTime)
                    effectTransform.position +=
                        Vector3.right * Mathf.Lerp(firstAngle, secAngle, Mathf.Pow((time - quarterTime) / halfTime, 4));
                else
                    effectTransform.position +=
                        Vector3.right * Mathf.Lerp(secAngle, 0, Mathf.Pow((time - thirdQuarterTime) / quarterTime, 4));
            }

            time += Time.deltaTime;

            yield return null;
        }
        Common.manager.SFXManager.PlaySound(Common.manager.SFXManager.playerSpecial.pleaderHit);
        enemy.setNewCrystal(newColor);

        effectInstance.StopEffect(false);
    }


    private void ChangeCholor(Enemy enemy, EnemyColor enemyColor)
    {
        enemy.setNewCrystal.Invoke(enemyColor);//sleek color change for enemy
    }
}
