/*
 * Fetches JudgmentView first, then runs base registration, then registers the boss.
 */
using DamageNumbersPro;
using UnityEngine;

public class JudgmentMediator : BaseJudgmentMediator
{
    public override void OnRegister()
    {
        judgmentView = GetComponent<JudgmentView>();

        base.OnRegister();

        RegisterEnemy();
    }
}
