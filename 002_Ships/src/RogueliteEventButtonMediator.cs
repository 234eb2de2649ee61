/*
 * Applies the rewards of a chosen event option when its button is clicked. Each listed equipment
 * is either added to the saved equipment list or, if its name contains "Buff", merged into the
 * saved temporary effects. Either way, a pooled info button is made when CheckEquipmentButton
 * returns false for that name. Experience, fuel and reroll count are then added to saved data,
 * floating texts for the nonzero amounts appear one per second, and the game is saved.
 */
using Mgl;
using strange.extensions.mediation.impl;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class RogueliteEventButtonMediator : Mediator
{
    private RogueliteEventButtonView view;

    private void Start()
    {
        SetComponent<RogueliteEventButtonView>(ref view);

        view.button.onClick.AddListener(OnClickButton);
    }

    private void OnClickButton()
    {
        Debug.Log(GetType() + ": OnClickButton");

        RogueliteData manager = Common.manager.SaveManager.LoadRogueliteData();

        foreach (RogueliteEventSettings.RogueliteEventData.RogueliteButton.Equipment eq in view.equipments)
        {
            // A non-Buff item is added only when it is not owned yet and Thirty is not owned.
            // Example: with {Thirty} owned, an item Two is ignored. A non-Buff item failing this
            // test matches neither branch and is dropped.
            if (!manager.equipment.Contains(eq.name) && !manager.equipment.Contains(RogueliteEquipmentName.Thirty) && !eq.name.ToString().Contains("Buff"))
            {
                manager.equipment.Add(eq.name);

                // Once Thirty is added, the Contains(Thirty) test also blocks every later non-Buff
                // item in this same loop.
                if (eq.name == RogueliteEquipmentName.Thirty)
                {
                    Roguelite30EquipmentView.AddEquipment();
                }

                // The new info button is registered in controller.equipments, so later
                // CheckEquipmentButton calls can see it.
                if (!Roguelite.Manager.controller.CheckEquipmentButton(eq.name))
                {
                    PoolObjectVO poolObjectVO = new PoolObjectVO(Roguelite.Manager.controller.equipmentButtonPrefab, Vector3.zero, Quaternion.identity, Roguelite.Manager.controller.equipmentButtonsContent, 5);

                    Common.CreateObjectInPoolSignal.Dispatch(poolObjectVO);
                    Common.ReuseObjectInPoolSignal.Dispatch(poolObjectVO);

                    RogueliteEquipmentInfoButtonView equipmentButtonView = poolObjectVO.newGameObject.GetComponent<RogueliteEquipmentInfoButtonView>();
                    equipmentButtonView.image.sprite = Common.manager.shipTextures.GetIcon(eq.name.ToString());
                    equipmentButtonView.equipName = eq.name;

                    Roguelite.Manager.controller.equipments.Add(equipmentButtonView);
                }
            }
            else if (eq.name.ToString().Contains("Buff"))
            {
                // A Buff merges with a saved temp effect only if both name and count match, and
                // then its tickCount grows. Example: a saved effect with count 1 and 3 ticks, plus
                // an option with count 1 and 2 ticks, gives 5 ticks. A count of 2 would add a
                // separate entry.
                RogueliteData.TempEffect temp = null;

                foreach (RogueliteData.TempEffect tempEffect in Common.manager.SaveManager.LoadRogueliteData().tempEffects)
                {
                    if (tempEffect.name == eq.name && tempEffect.count == eq.count)
                    {
                        tempEffect.tickCount += eq.tickCount;
                        temp = tempEffect;
                        break;
                    }
                }


                if (temp == null)
                {
                    Common.manager.SaveManager.LoadRogueliteData().tempEffects.Add(new RogueliteData.TempEffect(eq.name, eq.tickCount, eq.count));
                }

                if (!Roguelite.Manager.controller.CheckEquipmentButton(eq.name))
                {
                    PoolObjectVO poolObjectVO = new PoolObjectVO(Roguelite.Manager.controller.equipmentButtonPrefab, Vector3.zero, Quaternion.identity, Roguelite.Manager.controller.equipmentButtonsContent, 5);

                    Common.CreateObjectInPoolSignal.Dispatch(poolObjectVO);
                    Common.ReuseObjectInPoolSignal.Dispatch(poolObjectVO);

                    RogueliteEquipmentInfoButtonView equipmentButtonView = poolObjectVO.newGameObject.GetComponent<RogueliteEquipmentInfoButtonView>();
                    equipmentButtonView.image.sprite = Common.manager.shipTextures.GetIcon(eq.name.ToString());
                    equipmentButtonView.equipName = eq.name;

                    Roguelite.Manager.controller.equipments.Add(equipmentButtonView);
                }
            }
        }

        manager.AddExp(view.exp);

        manager.fuel += view.fuel;

        // Rerolls go into the current combat data's resetCount, not into the roguelite data.
        Common.manager.SaveManager.LoadCurrentCombatData().resetCount += view.reroll;

        // Each key becomes the label of its floating text, and each value becomes the shown
        // amount.
        Dictionary<string, int> resources = new Dictionary<string, int>();

        resources.Add("fuel", view.fuel);
        resources.Add("exp", view.exp);
        resources.Add("reroll", view.reroll);

        // Runs on Roguelite.mono rather than this component, so disabling or destroying this
        // button does not stop the texts.
        Roguelite.mono.StartCoroutine(RunCounter());

        System.Collections.IEnumerator RunCounter()
        {
            foreach (var resource in resources)
            {
                // Waits one second before each entry, so all three entries take three seconds. A
                // zero amount still takes its second but shows nothing.
                yield return new WaitForSeconds(1);

                if (resource.Value != 0)
                {
                    Roguelite.Manager.controller.CreateResourcesText(resource.Value, resource.Key);
                }
            }
        }

        // Saves right away; it does not wait for the floating texts to finish.
        GlobalSaveAction.save(Screens.Constructor);
    }
}
