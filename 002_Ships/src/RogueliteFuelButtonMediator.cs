/*
 * Shows the saved consumptionFuel value on a button and cycles it on each click, saving the
 * roguelite data and the game after every change.
 */
using Mgl;
using strange.extensions.mediation.impl;
using TMPro;
using UnityEngine;

public class RogueliteFuelButtonMediator : Mediator
{
    private RogueliteFuelButtonView view;

    private void Awake()
    {
        SetComponent<RogueliteFuelButtonView>(ref view);

        view.button.onClick.AddListener(OnClickFuelButton);

        RogueliteData roguelite = Common.manager.SaveManager.LoadRogueliteData();

        view.count.text = roguelite.consumptionFuel.ToString();
    }

    private void OnClickFuelButton()
    {
        Debug.Log(GetType() + ": ClickFuelButton");

        RogueliteData roguelite = Common.manager.SaveManager.LoadRogueliteData();

        // Cycle: 1 jumps to 3, and a value below 4 steps up only while fuel exceeds it; otherwise
        // it returns to 1. Example: with fuel 10 it goes 1, 3, 4, 1; with fuel 2 it goes 1, 3, 1.
        if (roguelite.consumptionFuel == 1)
        {
            roguelite.consumptionFuel = 3;
        }
        else if (roguelite.fuel > roguelite.consumptionFuel && roguelite.consumptionFuel < 4)
        {
            roguelite.consumptionFuel++;
        }
        else
        {
            roguelite.consumptionFuel = 1;
        }

        view.count.text = roguelite.consumptionFuel.ToString();

        Common.manager.SaveManager.SaveRogueliteData(roguelite);

        GlobalSaveAction.save(Screens.Constructor);
    }
}
