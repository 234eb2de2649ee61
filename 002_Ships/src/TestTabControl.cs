/*
 * Sets up directional navigation for the ship constructor's slot buttons. SetButton collects the
 * active buttons of five slot groups from constructorManager. It passes each group to
 * SetNavigation as a horizontal row, and the rows are linked into a vertical cycle. Finally it
 * makes the first power button the EventSystem's first selection, and selects it when nothing is
 * selected yet.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Events;

public class TestTabControl : MonoBehaviour 
{
    public ConstructorManager constructorManager;

	void Awake () 
    {
          
	}

    private void SetButton(ShipData shipData)
    {
        UIShipConstructor uiShipConstructor = FindObjectOfType<UIShipConstructor>();
        // Unsubscribing first makes this a one-time handler for UpgradeShip.
        uiShipConstructor.UpgradeShip -= SetButton;
            List<Button> allSouls = new List<Button>();
            List<Button> allThornes = new List<Button>();
            List<Button> allActs = new List<Button>();
            List<Button> allDominions = new List<Button>();
            List<Button> allPowers = new List<Button>();


            // Only active buttons are kept, so hidden slots are left out of navigation. Each group
            // needs at least one active button, because element 0 of every list is read below and
            // an empty list throws.
            foreach (var slot in constructorManager.spells.AllSouls)
            {
                if (slot.button.gameObject.activeSelf)
                    allSouls.Add(slot.button);
            }

            foreach (var slot in constructorManager.fighters.AllThrones)
            {
                if (slot.button.gameObject.activeSelf)
                    allThornes.Add(slot.button);
            }

            foreach (var slot in constructorManager.tactics.AllActs)
            {
                if (slot.button.gameObject.activeSelf)
                    allActs.Add(slot.button);
            }

            foreach (var slot in constructorManager.shields.AllDominions)
            {
                if (slot.button.gameObject.activeSelf)
                    allDominions.Add(slot.button);
            }

            // Power slots contribute their alterButton rather than button.
            foreach (var slot in constructorManager.firstGun.AllPowers)
            {
                if (slot.alterButton.gameObject.activeSelf)
                    allPowers.Add(slot.alterButton);
            }

            Button thorneButton, shieldButton, firstSoulButton, tacticButton, firstPowerButton;
            thorneButton = allThornes[0];
            shieldButton = allDominions[0];
            firstSoulButton = allSouls[0];
            tacticButton = allActs[0];
            firstPowerButton = allPowers[0];

            // From bottom to top the rows are powers, souls, thrones, acts and dominions. Each
            // call gives a row the first button of the row below as its down target and of the row
            // above as its up target. For example, the souls row goes down to the first power
            // button and up to the throne row. Down from powers wraps to the dominions row, and up
            // from dominions wraps to powers.
            SetNavigation(ref firstPowerButton, ref thorneButton, allSouls);
            SetNavigation(ref firstSoulButton, ref tacticButton, allThornes);
            SetNavigation(ref thorneButton, ref shieldButton, allActs);
            SetNavigation(ref tacticButton, ref firstPowerButton, allDominions);
            SetNavigation(ref shieldButton, ref firstSoulButton, allPowers);
        EventSystem.current.firstSelectedGameObject = firstPowerButton.gameObject;

        if (EventSystem.current.currentSelectedGameObject == null)
            EventSystem.current.SetSelectedGameObject(firstPowerButton.gameObject);
	}


    /// <summary>
    /// Builds one row: buttons are chained left and right in list order, and every button goes down
    /// to downButton and up to upButton. downButton's up link is pointed at the row's first button.
    /// Navigation is a struct, so each copy is edited and then assigned back to its button. When a
    /// later call treats a button as downButton, only its selectOnUp changes; the left and right
    /// links from its own row stay.
    /// </summary>
    private void SetNavigation(ref Button downButton, ref Button upButton, List<Button> buttons)
    {
        Button lastButton = downButton;
        Navigation lastNav = lastButton.navigation;
        lastNav.mode = Navigation.Mode.Explicit;
        lastNav.selectOnUp = buttons[0];


        Navigation firstNav = buttons[0].navigation;
        firstNav.mode = Navigation.Mode.Explicit;
        firstNav.selectOnDown = downButton;
        firstNav.selectOnUp = upButton;

        lastButton.navigation = lastNav;
        buttons[0].navigation = firstNav;

        lastButton = buttons[0];
        for (int i = 1; i < buttons.Count; i++)
        {
            lastNav = lastButton.navigation;
            lastNav.mode = Navigation.Mode.Explicit;
            

            firstNav = buttons[i].navigation;
            firstNav.mode = Navigation.Mode.Explicit;

            lastNav.selectOnRight = buttons[i];
            firstNav.selectOnLeft = lastButton;
            firstNav.selectOnDown = downButton;
            firstNav.selectOnUp = upButton;

            lastButton.navigation = lastNav;
            buttons[i].navigation = firstNav;


            lastButton = buttons[i];
        }
    }
}
