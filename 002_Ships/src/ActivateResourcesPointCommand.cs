/*
 * Grants the rewards of a resources point and then shows them as floating texts. Only an open
 * point pays out: its own fuel and exp, one more fuel with equipment ThirtyTwo, and one random
 * bonus. Every amount to show is recorded in a dictionary keyed by resource name. The point is
 * activated and the ship moved either way. The texts wait until movement unblocks and appear one
 * per second. AddBuff lengthens a matching temporary effect or adds a new one, and makes sure its
 * equipment button exists.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using strange.extensions.command.impl;
using UnityEngine;

public class ActivateResourcesPointCommand
{
    public void Execute(RoguelitePointView point)
    {
        Debug.Log(GetType() + ": Execute");
        var resources = new Dictionary<string, int>();
        if (point.isOpen)
        {
            var data = Common.manager.SaveManager.LoadRogueliteData();
            var count = 0;
            if (data.equipment.Contains(RogueliteEquipmentName.ThirtyTwo))
            {
                count++;
            }
            data.fuel += (point.fuel + count);
            data.AddExp(point.exp);
            Roguelite.Manager.controller.fuelCountText.text = data.fuel.ToString();

            resources.Add("fuel", (point.fuel + count));
            // Range(0, 100) gives 0 to 99: 0-24 extra exp, 25-49 extra fuel, 50-74 rerolls, 75-89
            // a random buff, 90-94 the all-stats buff, and 95-99 ten bonus score with no text.
            // Integer maxima are exclusive, so Range(1, 6) yields 1 to 5.
            var rnd = UnityEngine.Random.Range(0, 100);
            if (rnd < 25)
            {
                //Дополнительное количество опыта
                var exp = UnityEngine.Random.Range(1, 6);
                data.AddExp(exp);
                resources.Add("exp", exp);
            }
            else if (rnd < 50)
            {
                //Дополнительное количество топлива
                var fuel = UnityEngine.Random.Range(1, 6);
                data.fuel += fuel;
                // Added to the existing fuel entry: base fuel 3 with ThirtyTwo makes 4, and an
                // extra roll of 2 shows 6.
                resources["fuel"] += fuel;
            }
            else if (rnd < 75)
            {
                var rerollCount = UnityEngine.Random.Range(1, 4);
                Common.manager.SaveManager.LoadCurrentCombatData().resetCount += rerollCount;
                resources.Add("reroll", rerollCount);
            }
            else if (rnd < 90)
            {
                //случайный баф
                var tick = UnityEngine.Random.Range(2, 5);
                RogueliteEquipmentName buff = RogueliteEquipmentName.Reset;
                // Starting from Reset, which lacks "Buff", forces at least one draw. Draws repeat
                // until a name containing "Buff" other than the all-stats buff comes up.
                while (buff == RogueliteEquipmentName.BuffAllStats || !buff.ToString().Contains("Buff"))
                {
                    buff = EnumFeatures.RandomEnumValue<RogueliteEquipmentName>();
                }
                resources.Add(buff.ToString(), 1);
                AddBuff(buff, 1, tick);
            }
            else if (rnd < 95)
            {
                //баф на все параметры
                var tick = UnityEngine.Random.Range(1, 4);
                RogueliteEquipmentName buff = RogueliteEquipmentName.BuffAllStats;
                resources.Add(buff.ToString(), 1);
                AddBuff(buff, 1, tick);
            }
            else
            {
                data.bonusScore += 10;
            }
        }
        point.Activate();
        Roguelite.MoveToPointSignal.Dispatch(point.id);

        Roguelite.mono.StartCoroutine(IShowInfoText());

        IEnumerator IShowInfoText()
        {
            // Waits for the move to finish; a closed point leaves the dictionary empty, so nothing
            // is shown.
            yield return new WaitWhile(() => Roguelite.Manager.controller.blockMovement);
            foreach (var res in resources)
            {
                if (res.Value != 0)
                {
                    Roguelite.Manager.controller.CreateResourcesText(res.Value, res.Key);
                    yield return new WaitForSeconds(1);
                }
            }
        }
    }

    public void AddBuff(RogueliteEquipmentName buff, int count, int tickCount)
    {
        RogueliteData.TempEffect tempEffect = null;
        foreach (var temp in Common.manager.SaveManager.LoadRogueliteData().tempEffects)
        {
            // An effect matches only on both name and count, and its ticks are added to, not
            // replaced.
            if (temp.name == buff && temp.count == count)
            {
                temp.tickCount += tickCount;
                tempEffect = temp;
                break;
            }
        }
        if (tempEffect == null)
        {
            Common.manager.SaveManager.LoadRogueliteData().tempEffects.Add(new RogueliteData.TempEffect(buff, tickCount, 1));
        }
        if (Roguelite.Manager.controller.CheckEquipmentButton(buff) == false)
        {
            var vo = new PoolObjectVO(Roguelite.Manager.controller.equipmentButtonPrefab, Vector3.zero, Quaternion.identity, Roguelite.Manager.controller.equipmentButtonsContent, 5);
            Common.CreateObjectInPoolSignal.Dispatch(vo);
            Common.ReuseObjectInPoolSignal.Dispatch(vo);

            var equipButton = vo.newGameObject.GetComponent<RogueliteEquipmentInfoButtonView>();
            equipButton.image.sprite = Common.manager.shipTextures.GetIcon(buff.ToString());
            equipButton.equipName = buff;
            Roguelite.Manager.controller.equipments.Add(equipButton);
        }
    }
}
