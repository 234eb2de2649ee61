/*
 * Builds a row of four enemies at y = -4 with 100 HP each. Two new enemies are spawned from prefab
 * entry 2: a yellow one at x -5 and a red one at x 5. The formation's enemies 0 and 1 are moved to
 * x -3 in green and x 3 in blue. After a one-second wait, every enemy in the list is set to 100
 * HP, then the step ends.
 */
using strange.extensions.command.impl;
using System.Collections;
using UnityEngine;
using Ships;

public class Tutorial7SetEnemyCommand : TutorialCommand
{
    private EnemyFormationView enemyFormation;

    public override void Execute()
    {
        base.Execute();

        enemyFormation = GameObject.FindObjectOfType<EnemyFormationView>();

        StartCoroutine(IExecute());
    }

    private IEnumerator IExecute()
    {
        yield return new WaitForEndOfFrame();

        CreateEnemy(new Vector3(-5f, -4f, 0), EnemyColor.yellow);
        CreateEnemy(new Vector3(5f, -4f, 0), EnemyColor.red);

        // Needs at least two enemies already in the formation, because indices 0 and 1 are used
        // directly.
        SetEnemy(enemyFormation.enemies[0], new Vector3(-3f, -4f, 0), EnemyColor.green);
        SetEnemy(enemyFormation.enemies[1], new Vector3(3f, -4f, 0), EnemyColor.blue);

        yield return new WaitForSeconds(1f);

        foreach (Enemy enemy in enemyFormation.enemies)
        {
            enemy.GetComponent<Ships.HealthPoint>().setMaxHP(100f);
            enemy.GetComponent<Ships.HealthPoint>().setHP(100f);
        }

        EndUseCommandSignal.Dispatch(this);
        Destroy(this);
    }

    void CreateEnemy(Vector3 pos, EnemyColor color)
    {
        new Effect(Combat.Manager._settings.effectManager.manager.GetEffectByName("SpawnEnemy", EffectManager.EffectHolder.Enemy)).StartEffect(pos, 0);

        PoolEnemyVO vo = new PoolEnemyVO(Combat.Manager.dronesShips.enemies[2], pos, transform.rotation, 0, color,
            delegate (Enemy en)
            {
            });
        Combat.CreateEnemySignal.Dispatch(vo);
    }

    void SetEnemy(Enemy enemy, Vector3 pos, EnemyColor color)
    {
        // This sets the local position, while CreateEnemy passes its position to the spawn request
        // and the effect. The two agree only if the formation's transform adds no offset.
        enemy.transform.localPosition = pos;
        enemy.setNewCrystal(color);
    }
}
