using strange.extensions.command.impl;
using System.Collections;
using UnityEngine;
using Ships;
using Weapons;
using System.Collections.Generic;
using RoleSystem;

/// <summary>
/// Lets the player move while enemies fire almost without pause, and waits until the ship has been
/// hit at least three times by yellow shooters and at least three times by blue ones. The coroutine
/// turns on movement, subscribes OnTakeDamage to the ship's projectile-collision signal and adds a
/// ShootRate multiplier to every enemy. It then waits on isContinue. Once that flag is set, it
/// undoes each change in the reverse order and ends the step.
/// </summary>
public class Tutorial6TakeDamageCommand : TutorialCommand
{ 
    /// <summary>
    /// Holds the hit count for each tracked shooter colour. Only the keys added in the coroutine,
    /// yellow and blue, decide when the step ends.
    /// </summary>
    private Dictionary<EnemyColor, int> projectileColor = new Dictionary<EnemyColor, int>();

    private Ship ship;
    private EnemyFormationView enemyFormation;

    /// <summary>
    /// Set by OnTakeDamage and polled by the WaitWhile in IExecute.
    /// </summary>
    private bool isContinue = false;

    public override void Execute()
    {
        base.Execute();

        ship = GameObject.FindObjectOfType<Ship>();
        enemyFormation = GameObject.FindObjectOfType<EnemyFormationView>();

        // The dictionary is cleared before keys are added again with Add. Without this, running
        // Execute a second time on the same instance would throw on the duplicate keys.
        projectileColor.Clear();
        isContinue = false;

        StartCoroutine(IExecute());
    }

    private IEnumerator IExecute()
    {
        yield return new WaitForEndOfFrame();

        ship.blockMovementController = false;
        ship.CollisionTriggerEnterEnemyProjectileSignal.AddListener(OnTakeDamage);

        projectileColor.Add(EnemyColor.yellow, 0);
        projectileColor.Add(EnemyColor.blue, 0);

        // ShootRate is the wait between shots, in seconds, so a multiplier of 0.00003 leaves almost
        // no wait: the enemies fire often and the hits the step waits for soon come.
        IStatChanger changer = new SimpleStatMultilier(0.00003f);

        foreach (Enemy enemy in enemyFormation.enemies)
        {
            enemy.roleSystem.ShipStats[RoleSystemInstance.CalculatedStats.ShootRate.ToString()].AddChanger(changer);
            enemy.weapon.isReloadWeap = true;
        }

        yield return new WaitWhile(() => isContinue == false);

        // The same changer instance that was added is removed here, so the enemies' ShootRate
        // drops this multiplier.
        foreach (Enemy enemy in enemyFormation.enemies)
        {
            enemy.roleSystem.ShipStats[RoleSystemInstance.CalculatedStats.ShootRate.ToString()].RemoveChanger(changer);
        }
        ship.CollisionTriggerEnterEnemyProjectileSignal.RemoveListener(OnTakeDamage);
        ship.blockMovementController = true;

        EndUseCommandSignal.Dispatch(this);
        Destroy(this);
    }

    private void OnTakeDamage(Collider2D obj)
    {
        EnemyColor color = obj.GetComponent<EnemyProjectile>().shooterColor;

        // A hit from any other colour is not counted, but the end check below still runs.
        if(color == EnemyColor.blue || color == EnemyColor.yellow)
        {
            projectileColor[color]++;
        }

        bool canEnd = true;

        // Every tracked colour needs 3 or more hits. For example, blue, blue, yellow, blue, yellow
        // and yellow sets isContinue only on the sixth hit, when both counts reach 3.
        foreach (KeyValuePair<EnemyColor, int> pair in projectileColor)
        {
            if(pair.Value < 3)
            {
                canEnd = false;
                break;
            }
        }

        isContinue = canEnd;
    }
}
