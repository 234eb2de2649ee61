/*
 * Spawns one enemy wave. Execute first chooses the wave and drone settings for the current combat
 * type. SpawnEnemies then computes the formation slots, fetches the enemy list and wave stats, and
 * builds the speed, health, damage and shoot-rate modifiers shared by every enemy of the wave. It
 * can also dispatch a boss centered on the front or rear row, then dispatches CreateEnemySignal
 * once per free slot and finally EndUseCommandSignal. GetShipsPositions reads the chosen wave
 * settings, and in tutorial mode it also overwrites enemiesCount, so the order of these calls
 * matters.
 */
using System.Collections.Generic;
using static Combat;
using Ships;
using UnityEngine;

public class SpawnEnemyCommand : ICommand
{
    public void AddInQueue()
    {
        Common.manager.QueueControl.EnqueueCommand(this);
    }

    public void Execute()
    {
        // This must run first because GetShipsPositions measures slots from the selected waves'
        // largest collider.
        SetRightStartData();
        SpawnEnemies();
    }

    private void SetRightStartData()
    {
        CombatType type = Common.manager.gameManager.CurrentType;

        // A tutorial also resets the wave index to 0. Combat types not matched below keep whatever
        // waves and drone settings were already assigned.
        if (type == CombatType.TutorialCombat)
        {
            Manager.enemyFormationView.waves = Manager.enemyFormationView.combatTutorialWaveSettings;
            Manager.enemyFormationView.droneSettings = Manager.enemyFormationView.combatTutorialDroneSettings;
            Manager.enemyFormationView.waves.SetWave(0);
        }
        if (type == CombatType.EternalBattle || type == CombatType.WarpNine || type ==  CombatType.Roguelite)
        {
            Manager.enemyFormationView.waves = Manager.enemyFormationView.combatWaveSettings;
            Manager.enemyFormationView.droneSettings = Manager.enemyFormationView.combatDroneSettings;
        }
        if (type == CombatType.EnemyTest)
        {
            Manager.enemyFormationView.waves = Manager.enemyFormationView.enemyTestWaveSettings;
            Manager.enemyFormationView.droneSettings = Manager.enemyFormationView.combatDroneSettings;
        }
        if (type == CombatType.EquipTest)
        {
            Manager.enemyFormationView.waves = Manager.enemyFormationView.combatWaveSettings;
            Manager.enemyFormationView.droneSettings = Manager.enemyFormationView.equipTestDroneSettings;
        }
    }

    private void SpawnEnemies()
    {
        System.Action<Enemy> callBack = (en) => { return; };
        Vector3[] positions = GetShipsPositions();

        WaveSettings.GlobalWaveSettings waveStats = null;

        // The clamp keeps every loop index below inside the positions array.
        int enemiesCount = Mathf.Min(Manager.enemyFormationView.enemiesCount, positions.Length);

        Enemy[] enemies = null;
        if (Common.manager.gameManager.CurrentType == CombatType.TutorialCombat)
        {
            enemies = Common.TutorialManager.tutorialSettings.GetWave(enemiesCount);
            waveStats = Common.TutorialManager.tutorialSettings.GetCurrentWaveData();
        }
        else
        {
            enemies = Manager.enemyFormationView.waves.GetWave(enemiesCount);
            waveStats = Manager.enemyFormationView.waves.GetCurrentWaveData();
        }

        float defenceAdditiveMultiplier = 0;
        float speedAdditiveMultiplier = 0;

        // Enemies get stronger with progress. In EternalBattle, 10 wins add 0.4 to defence and
        // 0.15 to speed; in Roguelite, a multiplyEnemyStat of 10 adds 0.3 and 0.05.
        if (Common.manager.gameManager.CurrentType == CombatType.EternalBattle)
        {
            defenceAdditiveMultiplier += Common.manager.SaveManager.LoadCurrentCombatData().winCount * 0.04f;
            speedAdditiveMultiplier += Common.manager.SaveManager.LoadCurrentCombatData().winCount * 0.015f;
        }
        else if (Common.manager.gameManager.CurrentType == CombatType.Roguelite)
        {
            defenceAdditiveMultiplier += Common.manager.SaveManager.LoadRogueliteData().multiplyEnemyStat * 0.03f;
            speedAdditiveMultiplier += Common.manager.SaveManager.LoadRogueliteData().multiplyEnemyStat * 0.005f;
        }

        // The speed is down × formationSpeed × 0.1 × (wave modifier + additive). With
        // formationSpeed 5, a looked-up modifier of 1 and an additive of 0.15, the formation moves
        // 0.575 per unit down.
        Manager.enemyFormationView.defaultSpeedChanger = new EnemyMovement.AdditiveSpeedModifier(Vector3.down * Manager.enemyFormationView.formationSpeed * 0.1f * (WaveSettings.waveModifiers[waveStats.speed] + speedAdditiveMultiplier), Manager.enemyFormationView.gameObject);
        Manager.enemyFormationView.defaultHealthChanger = new RoleSystem.SimpleStatMultilier(WaveSettings.waveModifiers[waveStats.defence] + defenceAdditiveMultiplier);


        // Damage adds the defence bonus to the wave's attack modifier, and the shoot rate is fixed
        // per mode: 1.3 for Story, 1.15 for Adventure and 1 for Trial. Any other mode keeps the
        // previous damage and shoot-rate changers.
        GameMode difficulty = GetDifficulty();
        switch (difficulty)
        {

            case GameMode.Story:
                Manager.enemyFormationView.defaultDamageChanger = new RoleSystem.SimpleStatMultilier(WaveSettings.waveModifiers[waveStats.attack] + defenceAdditiveMultiplier);
                Manager.enemyFormationView.defaultShootRateChanger = new RoleSystem.SimpleStatMultilier(1.3f);
                break;
            case GameMode.Adventure:
                Manager.enemyFormationView.defaultDamageChanger = new RoleSystem.SimpleStatMultilier(WaveSettings.waveModifiers[waveStats.attack] + defenceAdditiveMultiplier);
                Manager.enemyFormationView.defaultShootRateChanger = new RoleSystem.SimpleStatMultilier(1.15f);
                break;
            case GameMode.Trial:
                Manager.enemyFormationView.defaultDamageChanger = new RoleSystem.SimpleStatMultilier(WaveSettings.waveModifiers[waveStats.attack] + defenceAdditiveMultiplier);

                Manager.enemyFormationView.defaultShootRateChanger = new RoleSystem.SimpleStatMultilier(1f);
                break;
            default:
                break;
        }

        // A tutorial overrides the mode values with the plain attack modifier. The additive bonus
        // is zero here anyway, because it is only set for EternalBattle and Roguelite.
        if (Common.manager.gameManager.CurrentType == CombatType.TutorialCombat)
        {
            Manager.enemyFormationView.defaultDamageChanger = new RoleSystem.SimpleStatMultilier(WaveSettings.waveModifiers[waveStats.attack]);
            Manager.enemyFormationView.defaultShootRateChanger = new RoleSystem.SimpleStatMultilier(1f);
        }


        if (waveStats.boss.drone != null)
        {
            Vector3 bossSpawnPosition;
            float localY = 0f;

            // The boss sits on the row of the first slot unless isRear is set, in which case it
            // uses the row of the last slot.
            if (!waveStats.boss.isRear)
            {
                localY = positions[0].y; //высота оси x с которой спаунятся корабли 
            }
            else
            {
                localY = positions[positions.Length - 1].y;
            }

            // Slots are matched by exact y, which works because every slot in a row is copied from
            // the same fromPos.y.
            List<Vector3> currentCol = new List<Vector3>();
            for (int i = 0; i < positions.Length; i++)
            {
                if (localY == positions[i].y)
                {
                    currentCol.Add(positions[i]);
                }
            }

            int colCount = currentCol.Count;
            // With an even count, the boss goes between the two middle slots: x values 0, 2, 4 and
            // 6 give 4 − (4 − 2)/2 = 3. With an odd count of 5, it takes index 2.
            if (colCount % 2 == 0)
            {
                bossSpawnPosition = currentCol[colCount / 2] - (currentCol[colCount / 2] - currentCol[(colCount / 2) - 1]) / 2f;
            }
            else
            {
                bossSpawnPosition = currentCol[Mathf.FloorToInt(colCount / 2)];
            }

            PoolEnemyVO boss = new PoolEnemyVO(waveStats.boss.drone, bossSpawnPosition, Quaternion.identity, waveStats.chancePurpleShip, callBack
            , Manager.enemyFormationView.defaultSpeedChanger,
            Manager.enemyFormationView.defaultDamageChanger,
            Manager.enemyFormationView.defaultHealthChanger,
            Manager.enemyFormationView.defaultShootRateChanger);

            Combat.CreateEnemySignal.Dispatch(boss);
        }

        //Ах да. Пока спавним, может даже в моменте (в изменяемом мире). А значит есть микро, но шанс. что нынешнний спавн (в цикле), поставить туда корабль, если туда заспавнился другой. 
        //Конечно по сути это вирус, в системе появляющийся из неоткуда. А значит не только в этом коде он вероятен, спавн происходит разными путями. Опять же. Шанс микро, но не нулевой. 
        for (int i = 0; i < enemiesCount; i++)
        {
            // A 1×2 box on the Enemy layer is tested at each slot. An occupied slot is skipped and
            // not retried, so fewer than enemiesCount enemies can appear.
            if (Physics2D.OverlapBoxAll(positions[i], new Vector2(1, 2), 0, 1 << LayerMask.NameToLayer("Enemy")).Length == 0)
            {
                PoolEnemyVO vo = new PoolEnemyVO(enemies[i], positions[i], Quaternion.identity, waveStats.chancePurpleShip, callBack
                , Manager.enemyFormationView.defaultSpeedChanger,
                 Manager.enemyFormationView.defaultDamageChanger,
                  Manager.enemyFormationView.defaultHealthChanger,
                  Manager.enemyFormationView.defaultShootRateChanger);
                Combat.CreateEnemySignal.Dispatch(vo);
            }
        }
        // Completion is dispatched right after the spawn signals, in the same call.
        EndUseCommandSignal.Dispatch(this);
    }

    /// <summary>
    /// Возвращает массив позиций кораблей в формации
    /// </summary>
    private Vector3[] GetShipsPositions()
    {
        // Slot spacing is the largest collider in the wave plus the formation offset on each axis.
        Vector2 collider = Manager.enemyFormationView.waves.GetMaxCollider();

        float maxXFighterCount = collider.x + Manager.enemyFormationView.enemiesOffset.x;
        float maxYFighterCount = collider.y + Manager.enemyFormationView.enemiesOffset.y;

        float width = Common.manager.gameManager.bottomRight.x - Common.manager.gameManager.bottomLeft.x;

        // Full-row capacity is floor((width − offsetX) / spacingX). A width of 10, an offset of
        // 0.5 and a spacing of 2 give floor(4.75) = 4.
        int maxShipCount = Mathf.FloorToInt((width - Manager.enemyFormationView.enemiesOffset.x) / maxXFighterCount);
        int cols = 0;
        int rows = 0;

        if (Common.manager.gameManager.CurrentType == CombatType.TutorialCombat)
        {
            maxShipCount = Common.TutorialManager.tutorialSettings.tutorials[Common.TutorialManager.tutorialSettings.currentTutorialIndex].CountEnemy;
            Manager.enemyFormationView.enemiesCount = Common.TutorialManager.tutorialSettings.tutorials[Common.TutorialManager.tutorialSettings.currentTutorialIndex].CountEnemy;
        }

        // Rows alternate between full and one fewer. With 4 per row and 10 enemies, the totals go
        // 4, 7, 11, giving 3 rows and 11 slots, so the array can hold more slots than enemies.
        while (Manager.enemyFormationView.enemiesCount - cols > 0)
        {
            cols += maxShipCount - rows % 2;
            rows++;
        }

        Vector3[] vectors = new Vector3[cols];

        // This x centers a full row between the left and right bounds. Rows then stack upward from
        // formationEdge plus half the collider height.
        float posX = Common.manager.gameManager.bottomLeft.x + (width - maxXFighterCount * (maxShipCount - 1)) / 2;
        Vector3 fromPos = new Vector3(posX, Manager.enemyFormationView.formationEdge + collider.y / 2f);

        // The count is lowered once so the per-row adjustment below yields full rows on even
        // indices and one fewer on odd indices: 3 → 4, then 3, then 4.
        maxShipCount--;

        int vectorsIndex = 0;

        for (int j = 0; j < rows; j++)
        {
            if (j % 2 == 0)
            {
                fromPos.x = posX;
                maxShipCount++;
            }
            else
            {
                // Odd rows are shifted by half a slot so they sit staggered between the slots of
                // the neighbouring rows.
                fromPos.x = posX + maxXFighterCount / 2f;
                maxShipCount--;
            }

            for (int i = 0; i < maxShipCount; i++)
            {
                vectors[vectorsIndex] = fromPos;

                fromPos.x += maxXFighterCount;

                vectorsIndex++;
            }
            fromPos.y += maxYFighterCount;
        }

        return vectors;
    }

    private GameMode GetDifficulty()
    {
        // The difficulty is taken from the skirmish game mode stored in the current save data.
        return Common.manager.SaveManager.LoadCurrentSaveData().skirmishCombatData.gameMode;
    }

    private Signal<ICommand> _endUseCommadSignal = new Signal<ICommand>();

    public Signal<ICommand> EndUseCommandSignal
    {
        get
        {
            return _endUseCommadSignal;
        }
    }
}
