/*
 * Starts a new map: picks a random background and builds new roguelite data for the current game
 * mode. It either carries progress over from the previous map or, on a fresh run, sets starting
 * fuel consumption and a shuffled event order. It then saves that data, dispatches point and line
 * generation, saves again, and refreshes the fuel and exp displays.
 */
using UnityEngine;
using System.Collections.Generic;

public class NewMapCommand
{
    public void Execute()
    {
        Debug.Log(GetType() + ": Execute");

        //смена заднего фона
        Common.manager.SaveManager.LoadRogueliteData().backgroundValue = Random.Range(0, Roguelite.Manager.controller.backgroundSprites.Count);
        Roguelite.Manager.controller.background.sprite = Roguelite.Manager.controller.backgroundSprites[Common.manager.SaveManager.LoadRogueliteData().backgroundValue];

        RogueliteData data = new RogueliteData(Common.manager.SaveManager.LoadCurrentCombatData().gameMode);

        // When set, fuel, exp, level, equipment, effects, scores and event order carry over and
        // the map number advances; otherwise only consumption and the event order are set up.
        if (Common.manager.SaveManager.LoadRogueliteData().needCreateNewGrid)
        {
            RogueliteData oldData = Common.manager.SaveManager.LoadRogueliteData();
            //copy
            data.fuel = oldData.fuel;
            data.consumptionFuel = oldData.consumptionFuel;
            data.playerExp = oldData.playerExp;
            data.level = oldData.level;
            // The pre-increment bumps the old data too, so the check below compares the new map
            // number, and any move onto map 2 or later adds 2 to resetCount.
            data.currentNumberMap = ++oldData.currentNumberMap;
            data.equipment = oldData.equipment;
            data.tempEffects = oldData.tempEffects;
            data.multiplyEnemyStat = oldData.multiplyEnemyStat;
            data.eventNums = oldData.eventNums;
            data.foesScore = oldData.foesScore;
            data.bonusScore = oldData.bonusScore;

            if (data.equipment.Contains(RogueliteEquipmentName.One) && oldData.stepToFinishPoint <= 9)
            {
                data.AddExp(20);
            }

            if (data.equipment.Contains(RogueliteEquipmentName.Eight) && data.ContainsTempEffect(RogueliteEquipmentName.Eight))
            {
                // A held Eight temporary effect does not survive into the new map.
                data.tempEffects.Remove(data.GetTempEffect(RogueliteEquipmentName.Eight));
            }

            if (oldData.currentNumberMap > 1)
            {
                Common.manager.SaveManager.LoadCurrentCombatData().resetCount += 2;
            }
        }
        else
        {
            data.consumptionFuel = 3;
            Roguelite.Manager.controller.consumprionButton.count.text = "3";
            for(int i = 0; i < Roguelite.Manager.rogueliteEventSettings.settings.Count; i++)
            {
                data.eventNums.Add(i);
            }
            //random
            System.Random rng = new System.Random();
            // Fisher–Yates shuffle of event ids 0 to count-1; GenerationType later hands them out
            // in this order.
            for (int i = data.eventNums.Count - 1; i >= 1; i--)
            {
                int j = rng.Next(i + 1);

                var tmp = data.eventNums[j];
                data.eventNums[j] = data.eventNums[i];
                data.eventNums[i] = tmp;
            }
        }

        data.pointID = Roguelite.Manager.controller.currentPoint;
        Roguelite.Manager.controller.fuelCountText.text = data.fuel.ToString();

        Common.manager.SaveManager.SaveRogueliteData(data);
        
        Roguelite.GenerateNewPointsSignal.Dispatch();
        Roguelite.GenerateNewLinesSignal.Dispatch();
        Common.manager.SaveManager.SaveRogueliteData(data);
        GlobalSaveAction.save(Screens.Constructor);

        
        // The generation coroutine dispatches another full save after assigning point types, once
        // its waits are over.
        Roguelite.SavePointsSignal.Dispatch(true);

        Roguelite.CheckFuelSignal.Dispatch();

        Common.UpdateExpSignal.Dispatch(Common.manager.SaveManager.LoadRogueliteData().level, Common.manager.SaveManager.LoadRogueliteData().playerExp);
    }
}
