/*
 * Spawns two blue and two green enemies in the same 2×2 grid as the yellow variant. Each one
 * carries an additive speed modifier. After one second, every enemy in the formation gets 800 HP
 * and a shared multiply-by-zero speed modifier. The step ends one second after that. Because both
 * modifiers are created with this command's game object, they are tied to the same owner.
 */
using strange.extensions.command.impl;
using System.Collections;
using UnityEngine;
using Ships;
using Weapons;
using System.Collections.Generic;
using RoleSystem;

public class Tutorial6SpawnGreenAndBlueEnemyCommand : TutorialCommand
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

        CreateEnemy(new Vector3(-1.2f, 0.9f, 0), EnemyColor.blue);
        CreateEnemy(new Vector3(1.2f, 0.9f, 0), EnemyColor.green);
        CreateEnemy(new Vector3(-1.2f, 2.9f, 0), EnemyColor.blue);
        CreateEnemy(new Vector3(1.2f, 2.9f, 0), EnemyColor.green);


        yield return new WaitForSeconds(1f);

        // One modifier instance, with a multiplier of 0, is shared by every enemy instead of a new
        // one being created for each.
        EnemyMovement.ISpeedModifier changer = new EnemyMovement.MultiplySpeedModifier(0.0f, this.gameObject);

        foreach (Enemy enemy in enemyFormation.enemies)
        {
            enemy.GetComponent<Ships.HealthPoint>().setMaxHP(800f);
            enemy.GetComponent<Ships.HealthPoint>().setHP(800f);

            enemy.GetComponent<EnemyMovement>().AddSpeedModifier(changer);
        }
        yield return new WaitForSeconds(1f);

        EndUseCommandSignal.Dispatch(this);
        Destroy(this);
    }

    private void CreateEnemy(Vector3 pos, EnemyColor color)
    {
        new Effect(Combat.Manager._settings.effectManager.manager.GetEffectByName("SpawnEnemy", EffectManager.EffectHolder.Enemy)).StartEffect(pos, 0);

        // Each spawned enemy is given an additive modifier of Vector3.down * 3, which is (0, -3,
        // 0), through the PoolEnemyVO.
        EnemyMovement.ISpeedModifier changer = new EnemyMovement.AdditiveSpeedModifier(Vector3.down * 3f, base.gameObject);

        PoolEnemyVO vo = new PoolEnemyVO(Combat.Manager.dronesShips.enemies[11], pos, transform.rotation, 0, color,
            delegate (Enemy en)
            {
            }, changer);
        Combat.CreateEnemySignal.Dispatch(vo);
    }
}
