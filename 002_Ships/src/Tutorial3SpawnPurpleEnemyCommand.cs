/*
 * Spawns a purple enemy in the row at y 4.9 and fills the other slot of that row with a blue one
 * if it is empty. Each slot, at x -1.2 or 1.2, is probed with a 1 by 1 box cast, and a hit on the
 * Enemy layer counts as occupied. Purple goes to the left slot when it is free, otherwise to the
 * right. The last formation entry then gets 1500 HP.
 */
using static Combat;
using Ships;
using System.Collections;
using System.Collections.Generic;
using strange.extensions.pool.api;
using UnityEngine;

//Появилась фиолетовая кристалка или заспавить фиолетового врага
public class Tutorial3SpawnPurpleEnemyCommand : TutorialCommand
{
    public override void Execute()
    {
        base.Execute();
        // запускаем корутину
        StartCoroutine(SetColor());
    }

    IEnumerator SetColor()
    {
        yield return new WaitForEndOfFrame();

        bool isEnemyLeft = false;
        // Casts a 1 by 1 box with angle 0 and zero direction at the left slot; any hit on the
        // Enemy layer marks it occupied.
        var boxCastAll =
            Physics2D.BoxCastAll(new Vector3(-1.2f, 4.9f, 0), Vector2.one, 0, Vector2.zero);
        foreach (var ray in boxCastAll)
        {
            if (LayerMask.LayerToName(ray.transform.gameObject.layer) ==
                "Enemy")
            {
                isEnemyLeft = true;
                break;
            }
        }

        if (!isEnemyLeft)
        {
            CreateEnemy(new Vector3(-1.2f, 4.9f, 0), EnemyColor.purple);
            // The left slot was free and gets purple; isEnemyRight starts true and turns false if
            // the right slot holds an enemy, in which case no blue is added.
            bool isEnemyRight = true;
            var boxCast =
                Physics2D.BoxCastAll(new Vector3(1.2f, 4.9f, 0), Vector2.one, 0, Vector2.zero);
            foreach (var ray in boxCast)
            {
                if (LayerMask.LayerToName(ray.transform.gameObject.layer) ==
                    "Enemy")
                {
                    isEnemyRight = false;
                    break;
                }
            }

            if (isEnemyRight)
            {
                CreateEnemy(new Vector3(1.2f, 4.9f, 0), EnemyColor.blue);
            }
        }
        else
        {
            CreateEnemy(new Vector3(1.2f, 4.9f, 0), EnemyColor.purple);
            // In this branch isEnemyRight tracks the left slot: the cast below is at x -1.2, and
            // blue goes there only if the cast finds no Enemy-layer hit.
            bool isEnemyRight = true;
            var boxCast =
                Physics2D.BoxCastAll(new Vector3(-1.2f, 4.9f, 0), Vector2.one, 0, Vector2.zero);
            foreach (var ray in boxCast)
            {
                if (LayerMask.LayerToName(ray.transform.gameObject.layer) ==
                    "Enemy")
                {
                    isEnemyRight = false;
                    break;
                }
            }

            if (isEnemyRight)
            {
                CreateEnemy(new Vector3(-1.2f, 4.9f, 0), EnemyColor.blue);
            }
        }

        yield return new WaitForSeconds(1);

        // Only the last list entry is given 1500 HP here, not every enemy spawned by this step.
        var last = Manager.enemyFormationView.enemies.Count - 1;
        Manager.enemyFormationView.enemies[last].GetComponent<Ships.HealthPoint>().setMaxHP.Invoke(1500);
        Manager.enemyFormationView.enemies[last].GetComponent<Ships.HealthPoint>().setHP.Invoke(1500);

        yield return new WaitForSeconds(1);

        EndUseCommandSignal.Dispatch(this);

        Object.Destroy(this);
    }

    /// <summary>
    /// Same spawn helper as in the blue and yellow spawn steps: effect at pos, then a pool request
    /// on Combat.CreateEnemySignal.
    /// </summary>
    private void CreateEnemy(Vector3 pos, EnemyColor color)
    {
        Effect effect =
            new Effect(
                Manager._settings.effectManager.manager.GetEffectByName(
                    "SpawnEnemy",
                    EffectManager.EffectHolder.Enemy));
        effect.StartEffect(pos);

        var settings =
            new PoolEnemyVO(
                Manager.dronesShips.enemies[17],
                pos,
                transform.rotation,
                0,
                color,
                (Enemy enemy) => { });

        Combat.CreateEnemySignal.Dispatch(settings);
    }
}
