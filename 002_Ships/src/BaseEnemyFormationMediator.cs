/*
 * Drives an enemy formation's combat behaviour through its view. RegisterFormation subscribes to
 * the view's signals, and when the view's init signal fires, StartRegister wires blast damage, the
 * three-step explode chain and a physics-step cleanup loop. Callers apply damage or actions to
 * every enemy, to one enemy, or to a random distinct subset, and each path marks the view dirty
 * except a damage-only ApplyToAll. Each frame, Update drains the view's destroy queue through that
 * chain. It declares a win once the formation has no children; an enemy reaching the bottom border
 * declares a loss. The shared endDispatched flag lets only the first of these two end signals
 * through.
 */
using Achievements;
using RoleSystem;
using static Settings.DroneSettings;
using Ships;
using System;
using System.Collections;
using UnityEngine;
using strange.extensions.mediation.impl;
using UnityEngine.UI;
using static EnemyFormationView;

public class BaseEnemyFormationMediator : MonoBehaviour
{
    /// <summary>
    /// Shared with subclasses; it must be assigned before RegisterFormation runs, since every
    /// method here reads or writes its enemy lists, delegates and flags.
    /// </summary>
    protected EnemyFormationView view;
    /// <summary>
    /// Set by whichever of win or loss comes first, and checked by both, so a combat sends at most
    /// one end signal.
    /// </summary>
    private bool endDispatched;
    /// <summary>
    /// OnInit is reached only through the InitSignal subscribed here, so blast wiring and effects
    /// wait until the view dispatches init.
    /// </summary>
    public virtual void RegisterFormation()
    {
        view.ApplyToAllSignal.AddListener(ApplyToAll);
        view.MinMaxColorSignal.AddListener(MinMaxColor);
        view.ApplyActionSignal.AddListener(ApplyAction);
        view.ApplyActionToRandomEnemySignal.AddListener(ApplyActionToRandomEnemy);
        view.InitSignal.AddListener(OnInit);
    }

    /// <summary>
    /// Only the ApplyToAll listener is detached here; the other four handlers added in
    /// RegisterFormation stay subscribed.
    /// </summary>
    public void Destroy()
    {
        view.ApplyToAllSignal.RemoveListener(ApplyToAll);
    }

    /// <summary>
    /// A nonzero damage, or a null action, adds one damage delegate. Each active enemy then takes
    /// the damage once.
    /// </summary>
    public void ApplyToAll(float damage, Action<Enemy> action = null)
    {
        if (action != null)
        {
            // Only a caller-supplied action marks the view dirty; a damage-only call leaves
            // isDirty as it was.
            view.isDirty = true;
        }

        // The delegate captures the enemy passed to the action, so the enemy currently being
        // visited takes the damage.
        if (damage != 0 || action == null)
        {
            // The caller's action runs before the damage delegate. For example, ApplyToAll(5, act)
            // runs act and then 5 damage on each enemy. ApplyToAll(0, act) runs act only.
            // ApplyToAll(0) deals 0 damage to each enemy.
            action += delegate (Enemy obj)
            {
                view.TakeDamage(new TakeDamageVO(null, obj.gameObject, damage, false, ""));
            };
        }
        foreach (var en in view.enemies)
        {
            // Destroyed or inactive enemies are skipped, and the list itself is not changed during
            // the loop.
            if (en && en.gameObject.activeSelf)
                action(en);
        }
    }
    /// <summary>
    /// Picks count distinct list indices by rejection sampling and runs the action once on each
    /// chosen enemy.
    /// </summary>
    public void ApplyActionToRandomEnemy(int count, Action<Enemy> action)
    {
        var pickedPlaces = new System.Collections.Generic.List<int>();
        // Nulls are purged first so that every index points at a live enemy and the count cap
        // below reflects the real number of enemies.
        if (view.enemies.Contains(null))
        {
            view.enemies.RemoveAll((Enemy en) => en == null);
        }

        // Capping at the list size keeps the retry loop finite. For example, count 5 with 3
        // enemies becomes 3, so every enemy gets the action once. Zero or negative count runs
        // nothing but still marks the view dirty.
        count = Mathf.Min(count, view.enemies.Count);

        for (int i = 0; i < count; i++)
        {
            int rnd = UnityEngine.Random.Range(0, view.enemies.Count);
            // Because count never exceeds the list size, an unpicked index always exists, though
            // the loop may retry several times as the list fills up.
            while (pickedPlaces.Contains(rnd))
                rnd = UnityEngine.Random.Range(0, view.enemies.Count);
            pickedPlaces.Add(rnd);
            action(view.enemies[rnd]);
        }

        view.isDirty = true;

    }
    public void ApplyAction(GameObject enemy, Action<Enemy> action)
    {
        // A null or destroyed GameObject is ignored entirely, and the view is not marked dirty.
        if (enemy)
        {
            action(enemy.GetComponent<Enemy>());

            view.isDirty = true;
        }
    }

    private void EnemyHit(Enemy enemy, GameObject obj)
    {
        // An enemy touching the bottom "Down" camera border ends the combat as a loss, once: the
        // next enemies to reach it send nothing.
        if (obj.layer == LayerMask.NameToLayer("CameraBorder") && obj.name == "Down" && !endDispatched)
        {
            endDispatched = true;
            Combat.LoseSignal.Dispatch();
        }


    }


    //ENEMIES
    private void OnInit()
    {
        StartRegister();
        SetEffects();
    }

    private void StartRegister()
    {
        var cSettings = view.combatDroneSettings.common;
        IdentifyBuffsSettings serumBuffsSettings = new IdentifyBuffsSettings(cSettings.blueBuff, cSettings.redBuff,
            cSettings.yellowBuff, cSettings.greenBuff);

        // The blast circle cast in Blast hits only objects on the Enemy layer.
        view.maskForBlast = LayerMask.GetMask("Enemy");

        // A Ship must exist in the scene at init; its role system is captured once and reused for
        // every later blast-damage calculation.
        RoleSystemInstance roleSys = FindObjectOfType<Ship>().GetComponent<RoleSystemInstance>();

        // Blast damage is the player's Blast stat times the exploding enemy's Blast stat. For
        // example, 2 × 1.5 = 3. Blast reads it before its delay, while the enemy still exists.
        view.getBlastDamage = delegate (Enemy sender) {
            return roleSys.GetStat(RoleSystemInstance.CalculatedStats.Blast) * sender.roleSystem.GetStat(RoleSystemInstance.CalculatedStats.Blast);
        };
        // In ConcentratedDarkMatter weather no handler is added, so blasts still play their
        // effects but deal no damage.
        if ((Common.manager.SaveManager.LoadCurrentCombatData().weatherConditions == WeatherConditions.ConcentratedDarkMatter) == false)
        {
            view.blastDamage += delegate (GameObject reciever, float dmg) {
                Ship player = FindObjectOfType<Ship>();
                var vo = new TakeDamageVO((player != null ? player.gameObject : null), reciever, dmg, false, "");
                view.TakeDamage(vo);
                // If TakeDamage leaves fire set on the VO, the hit counts toward DREAMS_ACH and
                // toward thisFrameKilledByBlast, which FixedUpdateCoroutine resets.
                if (vo.fire)
                {
                    AchievementManager.Instance.AddStacksToAchievement("DREAMS_ACH", 1, false);
                    view.thisFrameKilledByBlast++;
                }

                // This check is independent of fire: any single blast hit of 2500 or more counts,
                // whether or not the target dies.
                if (dmg >= 2500f)
                {
                    AchievementManager.Instance.AddStacksToAchievement("BIG_BANG_ACH", 1, false);
                }
            };
        }

        // Order matters: Blast captures the enemy's colour, position and damage synchronously, and
        // the effect reads the position, all before DestroyEnemy removes and destroys the enemy.
        view.exploseEnemy += BlastEnemy;
        view.exploseEnemy += ExploseEnemy;
        view.exploseEnemy += DestroyEnemy;

        // A hit on the bottom camera border by any enemy reaches EnemyHit and can end the combat
        // as a loss.
        Combat.EnemyHitSmthSignal.AddListener(EnemyHit);

        // Runs for as long as this behaviour lives, clearing nulls and the blast kill counter once
        // per physics step.
        StartCoroutine(FixedUpdateCoroutine());
        LoversManager.instance.Init();
        LoversManager.instance.DispelImmune();
        HermitManager.instance.Init();
    }

    private void SetEffects()
    {
        view.blastEffect = Combat.Manager._settings.effectManager.manager.GetEffectByName("Blast",
            EffectManager.EffectHolder.Enemy);
    }

    private void ExploseEnemy(Enemy enemy)
    {
        // Spawns the enemy's own explosion effect at its position and tints every particle system
        // in it with the enemy's colour.
        var particles =
            new Effect(Combat.Manager._settings.effectManager.manager.GetEffectByName(enemy.explosionKey,
                    EffectManager.EffectHolder.Enemy))
                .StartEffect(enemy.transform.position)
                .GetComponentsInChildren<ParticleSystem>();
        foreach (var mainParticle in particles)
        {
            var main = mainParticle.main;
            main.startColor = ColorGiver.GetColor(enemy.shipColor);
        }
    }

    private void DestroyEnemy(Enemy enemy)
    {
        // achivementSeries grows when the previous destroy was credited to the player. From 3
        // onward, each such destroy adds a DREAMS_ACH stack; for example, series 2 becomes 3 and a
        // stack is added.
        if (view.lastUpcoming == DamageUpcoming.Player)
        {
            view.achivementSeries++;

            if (view.achivementSeries >= 3)
            {
                AchievementManager.Instance.AddStacksToAchievement("DREAMS_ACH", 1, false);
            }
        }

        // The current damage source is shifted into lastUpcoming, so the next destroy judges the
        // series by this one.
        view.lastUpcoming = view.currentUpcoming;

        // The enemy is removed from the list before Destroy, so the list never holds the dead
        // entry.
        view.enemies.Remove(enemy);

        Common.manager.SFXManager.PlaySound(Common.manager.SFXManager.enemiesSpecial.explosion);
        enemy.Destroy();
        view.isDirty = true;

        if (enemy.roleSystem != null)
        {
            // A SpiritRestore stat on the destroyed enemy restores that much spirit to the player.
            if (enemy.roleSystem.ShipStats[RoleSystemInstance.CalculatedStats.SpiritRestore.ToString()] != null)
            {
                Combat.PlayerRestoreSpiritSignal.Dispatch(enemy.roleSystem.ShipStats[RoleSystemInstance.CalculatedStats.SpiritRestore.ToString()]._value);
            }
        }
    }

    private void BlastEnemy(Enemy enemy)
    {
        StartCoroutine(Blast(enemy));
    }

    /// <summary>
    /// Colour, position and damage are captured before the 0.3 s wait because the enemy is
    /// destroyed later in the same explode chain.
    /// </summary>
    IEnumerator Blast(Enemy enemy)
    {
        EnemyColor color = enemy.shipColor;
        Vector3 pos = enemy.transform.position;
        float enemyDmg = view.getBlastDamage(enemy);
        yield return new WaitForSeconds(0.3f);
        // A cast with zero direction over blastRadius amounts to a circle overlap at the blast
        // position, limited to the Enemy layer.
        RaycastHit2D[] hits = Physics2D.CircleCastAll(pos, view.blastRadius, Vector2.zero, view.blastRadius, view.maskForBlast);
        for (int i = 0; i < hits.Length; i++)
        {
            Enemy hitted = hits[i].collider.GetComponent<Enemy>();
            // Only enemies whose colour matches the exploding one, and that are not already queued
            // for destruction, are chained.
            if (Ships.ShipUtilities.isEnemyColorsEqual(hitted.shipColor, color) && !view.enemiesToDestroy.Contains(hitted))
            {
                // The coroutine is owned by the hit enemy, so it runs on that enemy's behaviour
                // rather than on this mediator.
                hitted.StartCoroutine(ApplyBlast(hitted, pos, enemyDmg));
            }
        }
    }

    /// <summary>
    /// Moves the beam end to the target, turns both beam ends to face each other, and scrolls the
    /// texture at 4 units per second so the beam appears to flow.
    /// </summary>
    private void BlastBeamDir(Vector3 end, LineRenderer line, Transform beamStart, Transform beamEnd)
    {
        line.SetPosition(1, end);
        beamEnd.transform.position = end;
        beamStart.transform.LookAt(beamEnd.transform.position);
        beamEnd.transform.LookAt(beamStart.transform.position);

        line.material.mainTextureScale = new Vector2(3f, 1f);
        line.material.mainTextureOffset -= new Vector2(Time.deltaTime * 4f, 0);
    }

    IEnumerator ApplyBlast(Enemy hitted, Vector3 start, float dmg)
    {
        // A random delay between 0 and maxBlastDelay staggers chained hits, so they do not all
        // land on the same frame.
        yield return new WaitForSeconds(UnityEngine.Random.value * view.maxBlastDelay);

        Common.manager.SFXManager.PlaySound(Common.manager.SFXManager.enemiesSpecial.match3Damage);


        if (view.lastUpcoming == DamageUpcoming.Player)
        {
            // Every blast hit adds a DREAMS_ACH stack when the previous destroy was credited to
            // the player.
            AchievementManager.Instance.AddStacksToAchievement("DREAMS_ACH", 1, true);
        }

        Color color = ColorGiver.GetColor(hitted.shipColor);
        Effect effect = new Effect(view.blastEffect);
        foreach(var particle in effect.effect.GetComponentsInChildren<ParticleSystem>())
        {
            if (particle != null)
            {
                var main = particle.main;
                main.startColor = color;
            }
        }
        Transform beamContainer = effect.StartEffect(hitted.transform.position, 0.2f).transform;
        LineRenderer lineEffect = effect.effect.GetComponentInChildren<LineRenderer>();
        // Children 0 and 2 of the effect's root serve as the beam start and end transforms.
        Transform beamEnd = beamContainer.GetChild(2);
        Transform beamStart = beamContainer.GetChild(0);

        // The beam follows the target while it lives; once the target is destroyed, the beam stays
        // at its last known position.
        Vector3 lastPos = hitted.transform.position;
        lineEffect.SetPosition(0, start);
        lineEffect.startColor = lineEffect.endColor = color;
        foreach (var mainParticle in beamContainer.GetComponentsInChildren<ParticleSystem>())
        {
            var main = mainParticle.main;
            main.startColor = color;
        }

        // The beam is updated once per frame for the effect's duration, then damage is applied.
        float time = effect.duration;
        beamStart.transform.position = start;
        while (time > 0)
        {
            if (hitted)
            {
                lastPos = hitted.transform.position;
            }

            BlastBeamDir(lastPos, lineEffect, beamStart, beamEnd);

            yield return null;
            time -= Time.deltaTime;
        }

        // The blast-damage callback is invoked at the end of the effect, and is a null delegate in
        // ConcentratedDarkMatter weather, where it is skipped.
        view.blastDamage?.Invoke(hitted.gameObject, dmg);

        // Marks the player as the current damage source, so the next DestroyEnemy records the
        // player in lastUpcoming.
        view.currentUpcoming = DamageUpcoming.Player;

    }

    private void Update()
    {
        // FindAll returns a separate list, so removing from view.enemies inside the loop is
        // allowed. The null entries it queues are skipped by the drain below.
        foreach (Enemy en in view.enemies.FindAll((Enemy en) => !en))
        {
            view.enemiesToDestroy.Add(en);
            view.enemies.Remove(en);
        }
        // The queue is drained from the front, and every live entry goes through the blast, effect
        // and destroy chain exactly once.
        while (view.enemiesToDestroy.Count != 0)
        {
            if (view.enemiesToDestroy[0])
                view.exploseEnemy(view.enemiesToDestroy[0]);
            view.enemiesToDestroy.RemoveAt(0);
        }

        // Win is declared once the formation has no children left, except in the tutorial. The
        // signal is dispatched once, and not after a loss.
        if (transform.childCount == 0 && !endDispatched)
        {
            if (Common.manager.gameManager.CurrentType != CombatType.TutorialCombat)
            {
                endDispatched = true;
                Combat.WinSignal.Dispatch();
            }
        }

    }

    /// <summary>
    /// WaitForFixedUpdate resumes after each physics step, so thisFrameKilledByBlast counts blast
    /// kills since the last step.
    /// </summary>
    private IEnumerator FixedUpdateCoroutine()
    {
        while (true)
        {
            yield return new WaitForFixedUpdate();

            view.enemies.RemoveAll((Enemy en) => en == null);
            view.thisFrameKilledByBlast = 0;
        }
    }

    private void MinMaxColor()
    {
        // Counts are indexed by each colour's integer value, so every non-purple colour must map
        // to 0–3.
        int[] colored = new int[4] { 0, 0, 0, 0 };
        foreach (Enemy en in view.enemies)
        {
            if (en.shipColor == EnemyColor.purple)
                continue;
            colored[(int)en.shipColor]++;
        }
        // Strict comparisons mean ties go to the lower index. For example, counts {3,0,1,3} give
        // rarest 2 and popular 0; with no coloured enemies, both are 0.
        int rar = 0, com = 1000, pop = 0, cp = 0;
        for (int i = 0; i < 4; i++)
        {
            if (colored[i] < com && colored[i] > 0)
            {
                com = colored[i];
                rar = i;
            }
            if (colored[i] > cp && colored[i] > 0)
            {
                cp = colored[i];
                pop = i;
            }
        }
        view._rarestColor = (EnemyColor)rar;
        view._popularColor = (EnemyColor)pop;
    }
}
