/*
 * Hands judgmentView, set by a subclass beforehand, to boss registration.
 */
using DamageNumbersPro;
using UnityEngine;

public class BaseJudgmentMediator : BaseBossMediator
{
    protected JudgmentView judgmentView;

    protected virtual void RegisterEnemy()
    {
        base.RegisterEnemy(judgmentView);
    }
}
