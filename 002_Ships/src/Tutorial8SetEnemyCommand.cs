/*
 * Spawns a yellow enemy at x -4 and a red one at x 4 from prefab entry 12, using TutorialUtility,
 * and blocks the ship's attack. After one second, every enemy in the formation is set to 15000 HP.
 * HealthPoint is then turned off on every enemy except index 0, so only the first one stays active
 * until Tutorial8KillOneMoonCommand turns the others back on.
 */
using strange.extensions.command.impl;
using System.Collections;
using UnityEngine;
using Ships;

public class Tutorial8SetEnemyCommand : TutorialCommand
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

        TutorialUtility.CreateEnemy(Combat.Manager._settings.effectManager, enemyFormation, Combat.Manager.dronesShips.enemies[12], transform, new Vector3(-4f, 0f, 0f), EnemyColor.yellow);
        TutorialUtility.CreateEnemy(Combat.Manager._settings.effectManager, enemyFormation, Combat.Manager.dronesShips.enemies[12], transform, new Vector3(4f, 0f, 0f), EnemyColor.red);

        GameObject.FindObjectOfType<Ship>().blockAttackController = true;

        // The enemy list is read only after this wait, so the HP and HealthPoint changes cover the
        // enemies present one second after the spawn calls.
        yield return new WaitForSeconds(1f);

        foreach (Enemy enemy in enemyFormation.enemies)
        {
            enemy.GetComponent<Ships.HealthPoint>().setMaxHP(15000f);
            enemy.GetComponent<Ships.HealthPoint>().setHP(15000f);
        }

        // Index 0 is skipped, so that enemy keeps an enabled HealthPoint.
        for (int i = 1; i < enemyFormation.enemies.Count; i++)
        {
            enemyFormation.enemies[i].GetComponent<Ships.HealthPoint>().enabled = false;
        }
        
        EndUseCommandSignal.Dispatch(this);
        Destroy(this);
    }
}
