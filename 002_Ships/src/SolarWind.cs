/*
 * Once combat-end start fires, two coroutines start on Combat.mono in a fixed order. SetBuff
 * speeds the formation and, 0.1 seconds later, adds one shared damage multiplier to every enemy.
 * WinCondition waits for Countdown to run out, then plays the effect and sets off staggered
 * explosions, with CheckEnemy sweeping every second until none remain. The coroutines started
 * through this component's own StartCoroutine stop if its object is disabled.
 */
using System;
using System.Collections;
using Ships;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Raises enemy speed and damage and shows a countdown. When it ends, it explodes every enemy, and
/// the emptied formation sends the win.
/// </summary>
public class SolarWind : WeatherCondition
{
    /// <summary>
    /// Set from the settings by SetBuff, then read by Countdown.
    /// </summary>
    public float TimeBeforeWin;
    public Text hudText;
    /// <summary>
    /// Keeps the achievement to one stack when several explosion coroutines see an empty formation.
    /// </summary>
    private bool winCounted;
    
    public override void Activate()
    {
        base.Activate();
        Combat.EndCombatStartSignal.AddListener(() =>
        {
            // SetBuff runs first and sets TimeBeforeWin before its first yield, so Countdown,
            // started right after, already reads the new value.
            Combat.mono.StartCoroutine(SetBuff(Common.manager.weatherConditions.solarWind));
            Combat.mono.StartCoroutine(WinCondition());
        });
    }

    private IEnumerator SetBuff(SolarWindSettings settings)
    {
        TimeBeforeWin = settings.timeToWin;
        // Multiplies, for example speed 2 with increaser 1.5 gives 3.
        Combat.Manager.enemyFormationView.formationSpeed *= settings.enemySpeedIncreaser;
        RoleSystem.IStatChanger changer = new RoleSystem.SimpleStatMultilier(settings.enemyDamageIncreaser);
        yield return new WaitForSeconds(0.1f);
        Combat.Manager.enemyFormationView.ApplyToAll(0, (en) =>
        {
            // The same changer object is added to each enemy's Damage stat.
            en.GetComponent<RoleSystem.RoleSystemInstance>().ShipStats[RoleSystem.RoleSystemInstance.CalculatedStats.Damage.ToString()].AddChanger(changer);
        });
    }

    private IEnumerator WinCondition()
    {
        yield return StartCoroutine(Countdown());
        Effect effect = new Effect(Combat.Manager._settings.effectManager.manager.GetEffectByName("SolarWind", EffectManager.EffectHolder.Enemy));
        var pos = GameManager.instance.bottomLeft;
        pos.x = 0;
        // A bottomLeft of (-9, -5) gives (0, -2.5).
        pos.y *= 0.5f;
        effect.StartEffect(pos, 0, null);
        var act  = new Action(Combat.WinSignal.Dispatch);
        act = act + (() => {});
        // Each enemy explodes after a random delay in the first half of the effect duration, for
        // example 0 to 2 seconds for a duration of 4.
        Combat.Manager.enemyFormationView.ApplyToAll(0, (en) => { StartCoroutine(Explosion(en, effect.duration, act)); });
        StartCoroutine(CheckEnemy(effect.duration, act));
    }

    IEnumerator CheckEnemy(float time, Action act)
    {
        // Waits 70% of the duration, for example 2.8 seconds for 4, then sweeps once per second
        // with delays of 0 to 0.5 seconds.
        yield return new WaitForSeconds(time * 0.7f);

        while (Combat.Manager.enemyFormationView.enemyCount > 0)
        {
            Combat.Manager.enemyFormationView.ApplyToAll(0, (en) => { StartCoroutine(Explosion(en, 1f, act)); });
            yield return new WaitForSeconds(1);
        }
    }
    private IEnumerator Explosion(Enemy enemy, float maxTime, Action act)
    {
        yield return new WaitForSeconds(UnityEngine.Random.Range(0, maxTime * 0.5f));
        // Skips enemies already destroyed or deactivated by an earlier explosion.
        if (enemy && enemy.gameObject.activeSelf)
        {
            Combat.Manager.enemyFormationView.exploseEnemy(enemy);
        }

        // Checked after every explosion. The first that finds no enemies adds the achievement
        // stack, once; the win is the emptied formation's, which sends it once.
        if (Combat.Manager.enemyFormationView.enemyCount == 0 && !winCounted)
        {
            winCounted = true;
            Achievements.AchievementManager.Instance.AddStacksToAchievement("DISCOUNT_ACH", 1, false);
        }
    }

    private IEnumerator Countdown()
    {
        var hudGameObject = Combat.Manager._settings.hudManager.AddBuffOrDebuffComponent(HUDManager.BuffsAndDebuffsComponents.SolarWindCounter);
        hudText = hudGameObject.GetComponentInChildren<Text>();
        hudGameObject.SetActive(true);
        // Counts down by each frame's deltaTime; 2.7 seconds left shows "2". If TimeBeforeWin is 0
        // or less, the loop never runs and explosions start at once.
        for (float timeLeft = TimeBeforeWin; timeLeft > 0; timeLeft -= Time.deltaTime)
        {
            hudText.text = Mathf.FloorToInt(timeLeft).ToString();
            yield return null;
        }
    }
}
