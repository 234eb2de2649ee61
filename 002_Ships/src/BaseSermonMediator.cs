/*
 * Applies the Sermon dominion: armor resistance at registration and, half a second later, a slow
 * plus a timed effect on enemies. AfterPause builds one speed modifier from settings, applies it
 * to every enemy already in the formation, and subscribes to enemy creation so later spawns
 * receive it too; OnRemove drops that subscription.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Ships;
using UnityEngine;

public class BaseSermonMediator : BaseDominionMediator
{
    protected Sermon sermon;

    protected virtual void RegisterDominion(Sermon view)
    {
        sermon = view;
        base.RegisterShield(view);
    }

    protected override void StartRegister()
    {
        base.StartRegister();

        StartCoroutine(AfterPause());

        sermon.roleSystem.ShipStats[RoleSystem.RoleSystemInstance.CalculatedStats.Armor.ToString()]
            .AddChangerOnTop(new RoleSystem.StatChanger((float)(sermon.settings.sermon.resistanceToDamage), false));
    }

    IEnumerator AfterPause()
    {
        yield return new WaitForSeconds(.5f);

        Dominions.SermonSettings settings = Common.manager.constantSetupScriptable.dominionSettings.sermon;
        sermon.debuffTime = settings.debuffTime;

        sermon.buffPrefab = Combat.Manager._settings.effectManager.manager.GetEffectByName("AndTheyShallBow_Debuff", EffectManager.EffectHolder.Enemy);
        // The multiplier starts at 0.75 and falls by percent times the chosen stat, floored at 0;
        // percent 0.05 and stat 3 give 0.75 - 0.15 = 0.6.
        float speedMod = 0.75f + -settings.speedDebuffPercent * sermon.roleSystem.GetStat(settings.speedDebuffStat);
        if (speedMod < 0)
        {
            speedMod = 0;
        }
        // This one modifier instance is shared by every enemy it is added to.
        sermon.changer = new EnemyMovement.MultiplySpeedModifier(speedMod, gameObject);

        foreach (var enemy in Combat.Manager.enemyFormationView.enemies)
        {
            DebuffEnemy(enemy);
        }

        Combat.CreateEnemySignal.AddListener(CreateEnemy);
    }

    public override void OnRemove()
    {
        base.OnRemove();
        Combat.CreateEnemySignal.RemoveListener(CreateEnemy);
    }

    void CreateEnemy(PoolEnemyVO obj)
    {
        if (obj == null || obj.newGameObject == null)
            return;

        DebuffEnemy(obj.newGameObject.GetComponent<Enemy>());
    }

    /// <summary>
    /// Enemies without EnemyMovement are skipped entirely and get neither the slow nor the effect.
    /// </summary>
    void DebuffEnemy(Enemy enemy)
    {
        if (enemy && enemy.GetComponent<EnemyMovement>())
        {
            enemy.GetComponent<EnemyMovement>().AddSpeedModifier(sermon.changer);
            Effect effect = new Effect(sermon.buffPrefab);

            enemy.AddEffectToShip(effect, sermon.debuffTime);
        }
    }
}
