/*
 * Boss mediator that adds to the base enemy damage handling. It tracks whether every hit on the
 * boss so far came from the Iconoclast gun, and while that holds, each hit with its fire flag set
 * adds one stack to NO_POSEURS_ACH.
 */
using UnityEngine;
using DamageNumbersPro;
using Achievements;

public class BaseBossMediator : BaseEnemyMediator
{
    protected BossView bossView;

    protected virtual void RegisterEnemy(BossView view)
    {
        // bossView must be set here before either damage handler runs, since both dereference it.
        this.bossView = view;

        base.RegisterEnemy(view);
    }

    protected override void OnTakeDamage(TakeDamageVO vo)
    {
        base.OnTakeDamage(vo);

        // Cleared before the check below, so a non-Iconoclast fire hit never earns a stack, and
        // nothing here sets the flag back to true.
        if (vo.nameGun != "Iconoclast")
        {
            bossView.isTakeDamageOnlyIconoclast = false;
        }

        if (vo.fire && bossView.isTakeDamageOnlyIconoclast)
        {
            AchievementManager.Instance.AddStacksToAchievement("NO_POSEURS_ACH", 1);
        }
    }

    protected override void OnTakeDamageWithoutArmor(TakeDamageVO vo)
    {
        base.OnTakeDamageWithoutArmor(vo);

        if (vo.nameGun != "Iconoclast")
        {
            bossView.isTakeDamageOnlyIconoclast = false;
        }

        if (vo.fire && bossView.isTakeDamageOnlyIconoclast)
        {
            AchievementManager.Instance.AddStacksToAchievement("NO_POSEURS_ACH", 1);
        }
    }
}
