/*
 * Spawns four enemies in a 2×2 grid, with a blue column on the left and a yellow column on the
 * right. After one second it sets every enemy in the formation to 800 HP, waits one more second
 * and ends the step. Each spawn plays the "SpawnEnemy" effect at its position, then sends a
 * pooled-enemy request through Combat.CreateEnemySignal.
 */
using strange.extensions.command.impl;
using System.Collections;
using UnityEngine;
using Ships;
using Weapons;
using System.Collections.Generic;
using RoleSystem;

public class Tutorial6SpawnBlueAndYellowEnemyCommand : TutorialCommand
{
    private EnemyFormationView enemyFormation;

    public override void Execute()
    {
        base.Execute();
        enemyFormation = GameObject.FindObjectOfType<EnemyFormationView>();

        StartCoroutine(SetColor());
    }

    private IEnumerator SetColor()
    {
        yield return new WaitForEndOfFrame();

        // The grid has x at -1.2 and 1.2 and rows at y 0.9 and 2.9, which matches the layout
        // Tutorial6SetEnemyCommand gives four enemies.
        CreateEnemy(new Vector3(-1.2f, 0.9f, 0), EnemyColor.blue);
        CreateEnemy(new Vector3(1.2f, 0.9f, 0), EnemyColor.yellow);
        CreateEnemy(new Vector3(-1.2f, 2.9f, 0), EnemyColor.blue);
        CreateEnemy(new Vector3(1.2f, 2.9f, 0), EnemyColor.yellow);


        yield return new WaitForSeconds(1f);

        // The list is read only after the one-second wait, so it holds whatever enemies the spawn
        // signals have added by then, along with any that were already there.
        foreach (Enemy enemy in enemyFormation.enemies)
        {
            enemy.GetComponent<Ships.HealthPoint>().setMaxHP(800f);
            enemy.GetComponent<Ships.HealthPoint>().setHP(800f);
        }
        yield return new WaitForSeconds(1f);

        EndUseCommandSignal.Dispatch(this);
        Destroy(this);
    }

    private void CreateEnemy(Vector3 pos, EnemyColor color)
    {
        new Effect(Combat.Manager._settings.effectManager.manager.GetEffectByName("SpawnEnemy", EffectManager.EffectHolder.Enemy)).StartEffect(pos, 0);

        // The callback is empty, so nothing runs for the spawned enemy beyond what the pool
        // request does itself. The spawn takes this component's rotation.
        PoolEnemyVO vo = new PoolEnemyVO(Combat.Manager.dronesShips.enemies[11], pos, transform.rotation, 0, color,
            delegate (Enemy en)
            {
            });
        Combat.CreateEnemySignal.Dispatch(vo);
    }
}
