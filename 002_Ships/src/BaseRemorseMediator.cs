/*
 * Counts shield events for the Remorse dominion on a HUD counter and wipes out the enemy formation
 * when the count reaches the configured number. The trigger plays an effect, clears the lose
 * listeners, and schedules a delayed explosion for every enemy plus a repeating check. It then
 * unsubscribes, so it fires once. The parameterless OnShieldAction is the listener added in
 * StartRegister, alongside the base one.
 */
using Ships;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BaseRemorseMediator : BaseDominionMediator
{
    protected Dominions.Remorse remorse;
    private bool winCounted;
    protected override void StartRegister()
    {
        base.StartRegister();

        PSSpriteRenderer pSpRend = remorse.transform.Find("Remorse(Clone)").GetComponent<PSSpriteRenderer>();

        if (pSpRend)
        {
            pSpRend.UpdateSpriteEffect(gameObject);
            foreach (var sr in remorse.GetComponentsInChildren<SpriteRenderer>())
            {
                if (sr)
                {
                    sr.sortingLayerName = "TopEffects";
                }
            }
        }

        // The counter restarts at zero on each registration, and the goal comes from the shared
        // dominion settings.
        remorse.countTakeDamage = 0;
        remorse.needTakeDamage = Common.manager.constantSetupScriptable.dominionSettings.remorse.needTakeDamage;
        remorse.hud = FindObjectOfType<HUDManager>().AddBuffOrDebuffComponent(HUDManager.BuffsAndDebuffsComponents.RemorseCounter);
        remorse.hudText = remorse.hud.GetComponentInChildren<Text>();
        remorse.hud.SetActive(true);

        remorse.ShieldActionSignal.AddListener(OnShieldAction);
        remorse.roleSystem.ShipStats[RoleSystem.RoleSystemInstance.CalculatedStats.Armor.ToString()].AddChangerOnTop(new RoleSystem.StatChanger(remorse.settings.remorse.resistanceToDamage, count: 1));
    }

    protected override void OnReuse()
    {
        base.OnReuse();
        PSSpriteRenderer pSRend = GetComponentInChildren<PSSpriteRenderer>();

        if (pSRend)
        {
            pSRend.StopDefaultPS();
        }
    }

    private void ReplaceWinLoseSignals()
    {
        Combat.LoseSignal.RemoveAllListeners();

        // Plays the effect of the act entry named TacticNames.EnemyNumberOne after every lose
        // listener has been dropped.
        var sfx = Array.Find(Common.manager.SFXManager.actsSFX, obj => obj.actName == TacticNames.EnemyNumberOne);

        Common.manager.SFXManager.PlaySound(sfx.GetEffect());
    }

    private IEnumerator CheckEnemy(float time)
    {
        // Starts at 70% of the effect duration, then explodes the remaining enemies every second
        // until the count is zero, each after a random delay of up to 0.5 seconds. Example: a
        // duration of 4 gives a first check at 2.8 seconds.
        yield return new WaitForSeconds(time * 0.7f);
        while (Combat.Manager.enemyFormationView.enemyCount > 0)
        {
            Combat.Manager.enemyFormationView.ApplyToAll(0, (en) =>
            {
                en.StartCoroutine(Explosion(en, 1));
            });
            yield return new WaitForSeconds(1);
        }
    }

    private IEnumerator Explosion(Enemy enemy, float maxTime)
    {
        // Float Random.Range gives a delay between 0 and half of maxTime; the player ship's health
        // point is disabled as each explosion lands.
        yield return new WaitForSeconds(UnityEngine.Random.Range(0, maxTime * 0.5f));
        ship.healthPoint.enabled = false;
        if (enemy)
        {
            Combat.Manager.enemyFormationView.exploseEnemy(enemy);
        }
        // The first explosion that finds no enemies adds the achievement, once; the win is the
        // emptied formation's, which sends it once.
        if (Combat.Manager.enemyFormationView.enemyCount == 0 && !winCounted)
        {
            winCounted = true;
            Achievements.AchievementManager.Instance.AddStacksToAchievement("PASSIVE_AGRESSIVE_ACH");
        }
    }

    private void OnShieldAction()
    {
        remorse.countTakeDamage++;
        remorse.hudText.text = remorse.countTakeDamage.ToString();

        // Example: with needTakeDamage 5, the fifth shield event triggers the wipe.
        if (remorse.countTakeDamage >= remorse.needTakeDamage)
        {
            var EnemyEffect = new Ships.Effect(Combat.Manager._settings.effectManager.manager.GetEffectByName("Remorse", EffectManager.EffectHolder.Enemy));
            EnemyEffect.StartEffect(Vector3.zero);
            ReplaceWinLoseSignals();
            Combat.Manager.enemyFormationView.ApplyToAll(0, (en) =>
            {
                en.StartCoroutine(Explosion(en, EnemyEffect.duration));
            });
            // Runs on Combat.mono, so the check keeps going apart from this component's own
            // coroutines.
            Combat.mono.StartCoroutine(CheckEnemy(EnemyEffect.duration));
            remorse.ShieldActionSignal.RemoveListener(OnShieldAction);
        }
    }
}
