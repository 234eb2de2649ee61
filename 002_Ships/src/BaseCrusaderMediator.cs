/*
 * Sets up the Crusader throne. During registration it adds a hidden HUD counter. Once settings are
 * read, it applies an armor changer, creates a color HUD and subscribes to the destroy signal of
 * every enemy in the formation, both present and later created. When a subscribed enemy dies in
 * the throne's current color or in purple, the ship gains a damage changer and the counter rises.
 */
using Achievements;
using Settings;
using RoleSystem;
using Thrones;
using UnityEngine;
using UnityEngine.UI;

public class BaseCrusaderMediator : BaseThroneMediator
{
    protected Crusader view;

    protected virtual void RegisterThrone()
    {
        base.RegisterThrone(view);
    }

    protected override void StartRegister()
    {
        base.StartRegister();
        // This runs after base.StartRegister and before SetUp calls GetAdditionalSettings, so
        // attackHUD and hudCount exist before any enemy death can touch them; the icon stays
        // hidden until the first qualifying kill.
        GameObject hudIcon = FindObjectOfType<Ships.HUDManager>().AddBuffOrDebuffComponent(Ships.HUDManager.BuffsAndDebuffsComponents.CrusaderCount);
        view.attackHUD = hudIcon;
        view.hudCount = hudIcon.GetComponentInChildren<Text>();
        hudIcon.SetActive(false);
    }

    protected override void GetAdditionalSettings(ThroneSettings settings)
    {
        view._settings = settings.crusader;

        // The Contais check keeps an enemy from being subscribed twice, so one death grants one
        // stack.
        foreach (Ships.Enemy enemy in Combat.Manager.enemyFormationView.enemies)
        {
            if (!enemy.destroySignal.Contais(DestroyEnemy))
            {
                enemy.destroySignal.AddListener(DestroyEnemy);
            }
        }

        Combat.Manager.enemyFormationView.createEnemyAction += CreateEnemy;

        view.roleSystem.ShipStats[RoleSystemInstance.CalculatedStats.Armor.ToString()].AddChangerOnTop(
            new StatChanger(view._settings.resistanceToDamage, false,1));

        view.colorHUD = FindObjectOfType<Ships.HUDManager>().AddColorHUDComponent();
    }

    private void CreateEnemy(Ships.Enemy enemy)
    {
        if (!enemy.destroySignal.Contais(DestroyEnemy))
        {
            enemy.destroySignal.AddListener(DestroyEnemy);
        }
    }

    private void DestroyEnemy(Ships.Enemy enemy)
    {
        // Unsubscribing first means each enemy counts at most once, even if its signal fires
        // again.
        enemy.destroySignal.RemoveListener(DestroyEnemy);
        if (enemy.shipColor == view.currentColor || enemy.shipColor == EnemyColor.purple)
        {
            view.roleSystem.ShipStats[RoleSystemInstance.CalculatedStats.Damage.ToString()].
                    AddChanger(new StatChanger(
                    view._settings.additionalDamage,false, 1));

            view.attackHUD.SetActive(true);
            // The increment comes before the text is built: countBuff 19 becomes 20, the text
            // reads x20 and the achievement gets a stack; every later qualifying kill adds another
            // stack.
            view.hudCount.text = "x" + ++view.countBuff;
            if (view.countBuff >= 20)
            {
                AchievementManager.Instance.AddStacksToAchievement("LONG_CRUSADE_ACH", 1, false);
            }
        }
    }

    protected override void AdditionalMovingOne()
    {
    }

    protected override void AdditionalMovingTwo()
    {
    }
}
