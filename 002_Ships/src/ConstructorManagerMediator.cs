/*
 * Drives the ship-constructor popup by connecting its view's cells and the equipment buttons of
 * five groups (guns, spells, tactics, shields, fighters) to selection, description,
 * hover-highlight and animation handlers, and by wiring the combat, test-equip and menu buttons. A
 * click on an equipment button goes through a shared double-click window before OnSelectButton.
 * OnSelectButton invokes the button's main or alternative delegate, which dispatches an installer
 * signal, drops the item into a cell and clears the activeBtn flag of competing buttons. When the
 * scene's UIShipConstructor raises UpgradeShip, the saved loadout is reselected through the same
 * path. Start must run before any handler, because it caches the view and attaches the delegates
 * that OnSelectButton invokes.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Zenject;
using ModestTree.Util;
using Mgl;
using strange.extensions.context.api;
using System;
using UnityEngine.EventSystems;
using System.Linq;
using Souls;

/// <summary>
/// Helpers called here without a receiver, such as AddPointerEvent, AddBaseEvent and
/// AddPointerEnterEventSound, are not declared in this class and come from its base hierarchy.
/// </summary>
public class ConstructorManagerMediator : BasePopupMediator
{
    /// <summary>
    /// Set in Start from the same GameObject; every handler reads it, so none may run before Start.
    /// </summary>
    ConstructorManagerView view;
    /// <summary>
    /// One counter shared by all equipment buttons: clicks on different buttons inside the same
    /// window add to the same count, and lastButton decides whether the result applies.
    /// </summary>
    DoubleClickVO doubleClick = new DoubleClickVO();
    /// <summary>
    /// The button clicked most recently. IOnSelect compares it with the button that opened the
    /// window. Clicking A and then B within 0.5 s gives a count of 2 but selects nothing, because
    /// lastButton is then B, not A.
    /// </summary>
    AlternativeButton lastButton;

    /// <summary>
    /// Wires everything in a fixed order: view signals, cell hover, the five Register methods,
    /// scene buttons, tick input, the UpgradeShip hook, then hover sounds and animation preloading.
    /// The Register methods must come before any OnSelectButton call, because they fill the
    /// mainClick and alterClick delegates it invokes.
    /// </summary>
    public void Start()
    {
        view = GetComponent<ConstructorManagerView>();
        view.DeactivateCellsSignal.AddListener(OnDeactivateCell);
        view.DescriptionButtonSignal.AddListener(OnDescription);
        view.DeactivateButtonSignal.AddListener(OnDeactivateButton);

        // Enter and exit on every cell drive the highlight colours computed in OnPointerEnterSlot
        // and reset in OnPointerExitSlot.
        foreach (var cell in view.cells)
        {
            AddPointerEvent(cell.gameObject, EventTriggerType.PointerEnter, OnPointerEnterSlot);
            AddPointerEvent(cell.gameObject, EventTriggerType.PointerExit, OnPointerExitSlot);
        }

        RegisterGuns();
        RegisterSpells();
        RegisterTactics();
        RegisterShields();
        RegisterFighters();

        // Buttons created after Start announce themselves through
        // addButtonVideoPlayAfterClickSignal, and the view can request a selection directly
        // through OnSelectButtonSignal.
        view.addButtonVideoPlayAfterClickSignal.AddListener(OnAddButtonVideoPlayClick);
        view.OnSelectButtonSignal.AddListener(OnSelectButton);

        Constructor.Manager.StartCombatBtn.StartButton.onClick.AddListener(OnStartCombatClick);
        Constructor.Manager.EquipTestBtn.onClick.AddListener(OnStartTestEquipClick);
        Constructor.Manager.MenuBtn.onClick.AddListener(OnMenuBtn);

        // Keyboard shortcuts are polled from the shared tick signal rather than from this
        // component's Update.
        Common.TickUpdateSignal.AddListener(OnTickUpdate);

        // Requires a UIShipConstructor somewhere in the scene; FindObjectOfType returns null
        // otherwise and the subscription throws. ActvationButton unsubscribes itself, so only the
        // first UpgradeShip after Start reselects a loadout.
        UIShipConstructor UIConstructor = FindObjectOfType<UIShipConstructor>();
        UIConstructor.UpgradeShip += ActvationButton;

        AddPointerEnterEventSound(Constructor.Manager.StartCombatBtn.gameObject);
        AddPointerEnterEventSound(Constructor.Manager.EquipTestBtn.gameObject);
        AddPointerEnterEventSound(Constructor.Manager.MenuBtn.gameObject);

        // Each equipment button of all five groups gets a hover sound and has its animation
        // preloaded by group and GameObject name. This is the same call OnAddButtonVideoPlayClick
        // makes for later buttons, and PlayAnimation is later called with that same name.
        foreach (PowerConstructorParameters power in Constructor.Manager.firstGun.AllPowers)
        {
            AddPointerEnterEventSound(power.alterButton.gameObject);
            Constructor.Manager.videoPlayerController.LoadAnimation(power.alterButton.group, power.alterButton.name, true);
        }
        foreach (DominionsConstructorParameters shield in Constructor.Manager.shields.AllDominions)
        {
            AddPointerEnterEventSound(shield.button.gameObject);
            Constructor.Manager.videoPlayerController.LoadAnimation(shield.button.group, shield.button.name, true);
        }
        foreach (ThronesConstructorParameters fighter in Constructor.Manager.fighters.AllThrones)
        {
            AddPointerEnterEventSound(fighter.button.gameObject);
            Constructor.Manager.videoPlayerController.LoadAnimation(fighter.button.group, fighter.button.name, true);
        }
        foreach (SoulsConstructorParameters spell in Constructor.Manager.spells.AllSouls)
        {
            AddPointerEnterEventSound(spell.button.gameObject);
            Constructor.Manager.videoPlayerController.LoadAnimation(spell.button.group, spell.button.name, true);
        }
        foreach (ActsConstructorParameters tactic in Constructor.Manager.tactics.AllActs)
        {
            AddPointerEnterEventSound(tactic.button.gameObject);
            Constructor.Manager.videoPlayerController.LoadAnimation(tactic.button.group, tactic.button.name, true);
        }

        SortFightersHandler.SortFighters();
    }

    /// <summary>
    /// Clears the saved item shown by a button, checking the second slot first. When the button is
    /// in alternative mode and the saved second item's enum name equals obj.Name, it dispatches the
    /// group's Null with false; otherwise, when the saved primary matches, it dispatches Null with
    /// true. Example: a gun button in main mode whose Name equals the saved firstGun dispatches
    /// GunInstallerSignal(GunNames.Null, true). Fighters have no case, so nothing happens for them.
    /// </summary>
    void OnDeactivateButton(AlternativeButton obj)
    {
        switch (obj.group)
        {
            case UIGroups.Gun:
                // The saved ship data is loaded again for each comparison, and a match needs the
                // enum's ToString text to be identical to the button's Name.
                if (!obj.isMainBtnActive && Common.manager.SaveManager.LoadCurrentShipsData().secondGun.ToString() == obj.Name)
                {
                    Constructor.GunInstallerSignal.Dispatch(GunNames.Null, false);
                }
                else if (Common.manager.SaveManager.LoadCurrentShipsData().firstGun.ToString() == obj.Name)
                {
                    Constructor.GunInstallerSignal.Dispatch(GunNames.Null, true);
                }

                // After the signal, every active button of this group with the same GameObject
                // name loses activeBtn, whichever slot was cleared.
                foreach (PowerConstructorParameters power in Constructor.Manager.firstGun.AllPowers)
                {
                    // Compares the GameObject name, not the Name property that was checked against
                    // the save.
                    if (power.alterButton.activeBtn && power.alterButton.name == obj.name)
                    {
                        power.alterButton.activeBtn = false;
                    }
                }
                break;
            case UIGroups.Tactic:
                if (!obj.isMainBtnActive && Common.manager.SaveManager.LoadCurrentShipsData().secondTactic.ToString() == obj.Name)
                {
                    Constructor.TacticInstallerSignal.Dispatch(TacticNames.Null, false);
                }
                else if (Common.manager.SaveManager.LoadCurrentShipsData().tactic.ToString() == obj.Name)
                {
                    Constructor.TacticInstallerSignal.Dispatch(TacticNames.Null, true);
                }

                foreach (ActsConstructorParameters tactic in Constructor.Manager.tactics.AllActs)
                {
                    if (tactic.button.activeBtn && tactic.button.name == obj.name)
                    {
                        tactic.button.activeBtn = false;
                    }
                }
                break;
            case UIGroups.Shield:
                if (!obj.isMainBtnActive && Common.manager.SaveManager.LoadCurrentShipsData().secondShield.ToString() == obj.Name)
                {
                    Constructor.ShieldInstallerSignal.Dispatch(ShieldNames.Null, false);
                }
                else if(Common.manager.SaveManager.LoadCurrentShipsData().shield.ToString() == obj.Name)
                {
                    Constructor.ShieldInstallerSignal.Dispatch(ShieldNames.Null, true);
                }

                foreach (DominionsConstructorParameters shield in Constructor.Manager.shields.AllDominions)
                {
                    if (shield.button.activeBtn && shield.button.name == obj.name)
                    {
                        shield.button.activeBtn = false;
                    }
                }
                break;
            case UIGroups.Spell:
                if (!obj.isMainBtnActive && Common.manager.SaveManager.LoadCurrentShipsData().secondSpell.ToString() == obj.Name)
                {
                    Constructor.SpellInstallerSignal.Dispatch(SpellNames.Null, false);
                }
                else if(Common.manager.SaveManager.LoadCurrentShipsData().spell.ToString() == obj.Name)
                {
                    Constructor.SpellInstallerSignal.Dispatch(SpellNames.Null, true);
                }

                foreach (SoulsConstructorParameters soul in Constructor.Manager.spells.AllSouls)
                {
                    if (soul.button.activeBtn && soul.button.name == obj.name)
                    {
                        soul.button.activeBtn = false;
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Runs the Remove methods, then detaches the scene buttons, the two view selection signals and
    /// the tick listener registered in Start.
    /// </summary>
    void OnDestroy()
    {
        RemoveFirstPowers();
        RemoveSecondPowers();
        RemoveSouls();
        RemoveSecondSouls();
        RemoveActs();
        RemoveSecondActs();
        RemoveShield();
        RemoveSecondShield();
        RemoveFighter();

        Constructor.Manager.StartCombatBtn.StartButton.onClick.RemoveListener(OnStartCombatClick);
        Constructor.Manager.EquipTestBtn.onClick.RemoveListener(OnStartTestEquipClick);
        Constructor.Manager.MenuBtn.onClick.RemoveListener(OnMenuBtn);

        view.addButtonVideoPlayAfterClickSignal.RemoveListener(OnAddButtonVideoPlayClick);
        view.OnSelectButtonSignal.RemoveListener(OnSelectButton);

        Common.TickUpdateSignal.RemoveListener(OnTickUpdate);
    }

    /// <summary>
    /// Called on each tick of the shared signal. The menu action toggles the Esc menu. A positive
    /// "Shift" axis fires the start button's onClick, so the shortcut passes through the same
    /// isButtonActive check as a mouse click.
    /// </summary>
    void OnTickUpdate()
    {
        if (Common.manager.controls.controlActions.menu.WasPressed)
        {
            OnMenuBtn();
        }

        if (Input.GetAxis("Shift") > 0)
        {
            Constructor.Manager.StartCombatBtn.StartButton.onClick.Invoke();
        }
    }

    /// <summary>
    /// Acts only while the start button reports itself active. It disables every Button that
    /// FindObjectsOfType returns, which by default excludes inactive objects, then hides the start
    /// button and asks for the combat scene. The visible buttons therefore stop taking clicks while
    /// the scene loads.
    /// </summary>
    void OnStartCombatClick()
    {
        if (Constructor.Manager.StartCombatBtn.isButtonActive)
        {
            foreach (Button button in FindObjectsOfType<Button>())
            {
                button.interactable = false;
            }

            Constructor.Manager.StartCombatBtn.StartButton.gameObject.SetActive(false);
            Common.LoadCombatSceneSignal.Dispatch();
        }
    }

    void OnStartTestEquipClick()
    {
        Constructor.LoadTestEquipSceneSignal.Dispatch();
    }

    /// <summary>
    /// Toggles the Esc menu, so pressing the menu key or button twice opens and then closes it.
    /// </summary>
    void OnMenuBtn()
    {
        if (!Menu<EscMenuScreen>.isVisible)
        {
            Menu<EscMenuScreen>.Open();
        }
        else
        {
            Menu<EscMenuScreen>.Close();
        }
    }

    /// <summary>
    /// Returns the first view icon whose parameter equals stat, or null if none matches.
    /// OnDescription reads .icon on the result directly, so view.icons must hold an entry for each
    /// Stats value it asks for: the guns' shot parameters, Armor, Spirit and Null.
    /// </summary>
    StatIcon GetIconStat(Stats stat)
    {
        foreach (var icon in view.icons)
        {
            if (icon.parameter == stat)
            {
                return icon;
            }
        }

        return null;
    }

    /// <summary>
    /// Reselects a saved loadout through OnSelectButton, so each selection also invokes its
    /// installer delegate again. It detaches itself first, then selects in main mode the button
    /// whose item matches each group's primary in data.
    /// </summary>
    void ActvationButton(ShipData data)
    {
        UIShipConstructor UIConstructor = FindObjectOfType<UIShipConstructor>();
        UIConstructor.UpgradeShip -= ActvationButton;

        foreach (PowerConstructorParameters power in Constructor.Manager.firstGun.AllPowers)
        {
            if (power.power == data.firstGun)
            {
                OnSelectButton(power.alterButton);
            }
        }
        foreach (SoulsConstructorParameters spell in Constructor.Manager.spells.AllSouls)
        {
            if (spell.soul == data.spell)
            {
                OnSelectButton(spell.button);
            }
        }
        foreach (ThronesConstructorParameters fighter in Constructor.Manager.fighters.AllThrones)
        {
            if (fighter.throne == data.fighter)
            {
                OnSelectButton(fighter.button);
            }
        }
        foreach (DominionsConstructorParameters shield in Constructor.Manager.shields.AllDominions)
        {
            if (shield.dominion == data.shield)
            {
                OnSelectButton(shield.button);
            }
        }
        foreach (ActsConstructorParameters tactic in Constructor.Manager.tactics.AllActs)
        {
            if (tactic.act == data.tactic)
            {
                OnSelectButton(tactic.button);
            }
        }

        // Only one alternative is chosen, with priority shield, then spell, then tactic, then gun.
        // With secondShield Null and secondSpell set, the spell is selected in alternative mode
        // and secondGun is not looked at.
        if (data.secondShield != ShieldNames.Null)
        {
            foreach (DominionsConstructorParameters shield in Constructor.Manager.shields.AllDominions)
            {
                if (data.secondShield == shield.dominion)
                {
                    OnSelectButton(shield.button, false);
                }
            }
        }
        else if (data.secondSpell != SpellNames.Null)
        {
            foreach (SoulsConstructorParameters spell in Constructor.Manager.spells.AllSouls)
            {
                if (data.secondSpell == spell.soul)
                {
                    OnSelectButton(spell.button, false);
                }
            }
        }
        else if (data.secondTactic != TacticNames.Null)
        {
            foreach (ActsConstructorParameters tactic in Constructor.Manager.tactics.AllActs)
            {
                if (data.secondTactic == tactic.act)
                {
                    OnSelectButton(tactic.button, false);
                }
            }
        }
        else 
        {
            // Reached when the other three second items are all Null. A gun is selected only if
            // some power equals data.secondGun; otherwise nothing is selected as the alternative.
            foreach (PowerConstructorParameters power in Constructor.Manager.firstGun.AllPowers)
            {
                if (data.secondGun == power.power)
                {
                    OnSelectButton(power.alterButton, false);
                }
            }
        }
    }

    /// <summary>
    /// Adds animation playback to a button created after Start: its animation is preloaded and
    /// plays on click or select. None of the selection or description handlers that the Register
    /// methods attach are added here.
    /// </summary>
    void OnAddButtonVideoPlayClick(AlternativeButton button)
    {
        Constructor.Manager.videoPlayerController.LoadAnimation(button.group, button.name, true);
        AddPointerEvent(button.gameObject, EventTriggerType.PointerClick, OnPointerClickEquipmentButton);
        AddBaseEvent(button.gameObject, EventTriggerType.Select, OnPointerClickEquipmentButton);
    }

    /// <summary>
    /// For each power, the main delegate installs it in the first gun slot and the alternative
    /// delegate in the second. The foreach variable is fresh per iteration in C# 5 and later, so
    /// each lambda captures its own item.
    /// </summary>
    void RegisterGuns()
    {
        foreach (PowerConstructorParameters item in Constructor.Manager.firstGun.AllPowers)
        {
            item.alterButton.mainClick += () => GunInstaller(item.power, true);
            item.alterButton.alterClick += () => GunInstaller(item.power, false);

            // A pointer click reaches three handlers in turn: the double-click selector, the
            // description overload of OnPointerClickButton, and the animation player.
            AddPointerEvent(item.alterButton.gameObject, EventTriggerType.PointerClick, OnPointerClickAlternativeButton);

            // Select and Deselect reach the overload of OnPointerClickButton that receives the
            // trigger type, which selects at once without a double click.
            AddBaseEvent(item.alterButton.gameObject, EventTriggerType.Select, OnPointerClickButton);
            AddBaseEvent(item.alterButton.gameObject, EventTriggerType.Deselect, OnPointerClickButton);
            AddPointerEvent(item.alterButton.gameObject, EventTriggerType.PointerClick, OnPointerClickButton);

            AddPointerEvent(item.alterButton.gameObject, EventTriggerType.PointerClick, OnPointerClickEquipmentButton);
            AddBaseEvent(item.alterButton.gameObject, EventTriggerType.Select, OnPointerClickEquipmentButton);
        }
    }

    /// <summary>
    /// Same wiring as RegisterGuns, for spells: the main delegate installs the spell as first, the
    /// alternative delegate as second.
    /// </summary>
    void RegisterSpells()
    {
        foreach (SoulsConstructorParameters item in Constructor.Manager.spells.AllSouls)
        {
            item.button.mainClick += () => SpellInstaller(item.soul, true);
            item.button.alterClick += () => SpellInstaller(item.soul, false);

            AddPointerEvent(item.button.gameObject, EventTriggerType.PointerClick, OnPointerClickAlternativeButton);

            AddBaseEvent(item.button.gameObject, EventTriggerType.Select, OnPointerClickButton);
            AddBaseEvent(item.button.gameObject, EventTriggerType.Deselect, OnPointerClickButton);
            AddPointerEvent(item.button.gameObject, EventTriggerType.PointerClick, OnPointerClickButton);

            AddPointerEvent(item.button.gameObject, EventTriggerType.PointerClick, OnPointerClickEquipmentButton);
            AddBaseEvent(item.button.gameObject, EventTriggerType.Select, OnPointerClickEquipmentButton);
        }
    }

    /// <summary>
    /// Same wiring as RegisterGuns, for tactics, with true and false naming the first and second
    /// tactic slots.
    /// </summary>
    void RegisterTactics()
    {
        foreach (ActsConstructorParameters item in Constructor.Manager.tactics.AllActs)
        {
            item.button.mainClick += () => TacticInstaller(item.act, true);
            item.button.alterClick += () => TacticInstaller(item.act, false);

            AddPointerEvent(item.button.gameObject, EventTriggerType.PointerClick, OnPointerClickAlternativeButton);

            AddBaseEvent(item.button.gameObject, EventTriggerType.Select, OnPointerClickButton);
            AddBaseEvent(item.button.gameObject, EventTriggerType.Deselect, OnPointerClickButton);
            AddPointerEvent(item.button.gameObject, EventTriggerType.PointerClick, OnPointerClickButton);

            AddPointerEvent(item.button.gameObject, EventTriggerType.PointerClick, OnPointerClickEquipmentButton);
            AddBaseEvent(item.button.gameObject, EventTriggerType.Select, OnPointerClickEquipmentButton);
        }
    }

    /// <summary>
    /// Same wiring as RegisterGuns, for shields, with true and false naming the first and second
    /// shield slots.
    /// </summary>
    void RegisterShields()
    {
        foreach (DominionsConstructorParameters item in Constructor.Manager.shields.AllDominions)
        {
            item.button.mainClick += () => ShieldInstaller(item.dominion, true);
            item.button.alterClick += () => ShieldInstaller(item.dominion, false);

            AddPointerEvent(item.button.gameObject, EventTriggerType.PointerClick, OnPointerClickAlternativeButton);

            AddBaseEvent(item.button.gameObject, EventTriggerType.Select, OnPointerClickButton);
            AddBaseEvent(item.button.gameObject, EventTriggerType.Deselect, OnPointerClickButton);
            AddPointerEvent(item.button.gameObject, EventTriggerType.PointerClick, OnPointerClickButton);

            AddPointerEvent(item.button.gameObject, EventTriggerType.PointerClick, OnPointerClickEquipmentButton);
            AddBaseEvent(item.button.gameObject, EventTriggerType.Select, OnPointerClickEquipmentButton);
        }
    }

    /// <summary>
    /// Fighters have one slot, so only the main delegate installs anything.
    /// </summary>
    void RegisterFighters()
    {
        foreach (ThronesConstructorParameters item in Constructor.Manager.fighters.AllThrones)
        {
            item.button.mainClick += () => FighterInstaller(item.throne);
            // alterClick is assigned rather than added to, with a no-op, so OnSelectButton(button,
            // false) on a fighter invokes an empty delegate instead of a null one.
            item.button.alterClick = () => { };

            AddPointerEvent(item.button.gameObject, EventTriggerType.PointerClick, OnPointerClickAlternativeButton);

            AddBaseEvent(item.button.gameObject, EventTriggerType.Select, OnPointerClickButton);
            AddBaseEvent(item.button.gameObject, EventTriggerType.Deselect, OnPointerClickButton);
            AddPointerEvent(item.button.gameObject, EventTriggerType.PointerClick, OnPointerClickButton);

            AddPointerEvent(item.button.gameObject, EventTriggerType.PointerClick, OnPointerClickEquipmentButton);
            AddBaseEvent(item.button.gameObject, EventTriggerType.Select, OnPointerClickEquipmentButton);
        }
    }

    void RemoveFirstPowers()
    {
        foreach (PowerConstructorParameters item in Constructor.Manager.firstGun.AllPowers)
        {
            item.alterButton.mainClick -= () => GunInstaller(item.power, true);
        }
    }

    void RemoveSecondPowers()
    {
        foreach (PowerConstructorParameters item in Constructor.Manager.firstGun.AllPowers)
        {
            item.alterButton.alterClick -= () => GunInstaller(item.power, false);
        }
    }

    void RemoveSouls()
    {
        foreach (SoulsConstructorParameters item in Constructor.Manager.spells.AllSouls)
        {
            item.button.mainClick -= () => SpellInstaller(item.soul, true);
        }
    }

    void RemoveSecondSouls()
    {
        foreach (SoulsConstructorParameters item in Constructor.Manager.spells.AllSouls)
        {
            item.button.alterClick -= () => SpellInstaller(item.soul, false);
        }
    }

    void RemoveActs()
    {
        foreach (ActsConstructorParameters item in Constructor.Manager.tactics.AllActs)
        {
            item.button.mainClick -= () => TacticInstaller(item.act, true);
        }
    }

    void RemoveSecondActs()
    {
        foreach (ActsConstructorParameters item in Constructor.Manager.tactics.AllActs)
        {
            item.button.alterClick -= () => TacticInstaller(item.act, false);
        }
    }

    void RemoveShield()
    {
        foreach (DominionsConstructorParameters item in Constructor.Manager.shields.AllDominions)
        {
            item.button.mainClick -= () => ShieldInstaller(item.dominion, true);
        }
    }

    void RemoveSecondShield()
    {
        foreach (DominionsConstructorParameters item in Constructor.Manager.shields.AllDominions)
        {
            item.button.alterClick -= () => ShieldInstaller(item.dominion, false);
        }
    }

    void RemoveFighter()
    {
        foreach (ThronesConstructorParameters item in Constructor.Manager.fighters.AllThrones)
        {
            item.button.mainClick -= () => FighterInstaller(item.throne);
        }
    }

    /// <summary>
    /// The installer methods only forward to the group's signal. The bool names the slot, true for
    /// the first and false for the second; OnDeactivateButton uses the same convention when it
    /// dispatches Null to clear a slot.
    /// </summary>
    public void GunInstaller(GunNames name, bool isFirstPower)
    {
        Constructor.GunInstallerSignal.Dispatch(name, isFirstPower);
    }

    public void TacticInstaller(TacticNames name, bool isFirstTactic)
    {
        Constructor.TacticInstallerSignal.Dispatch(name, isFirstTactic);
    }

    public void SpellInstaller(SpellNames name, bool isFirstSpell)
    {
        Constructor.SpellInstallerSignal.Dispatch(name, isFirstSpell);
    }

    public void FighterInstaller(FighterNames name)
    {
        Constructor.FighterInstallerSignal.Dispatch(name);
    }

    public void ShieldInstaller(ShieldNames name, bool isFirstShield)
    {
        Constructor.ShieldInstallerSignal.Dispatch(name, isFirstShield);
    }

    /// <summary>
    /// Opens a 0.5 second window while click handlers increment vo.count. At the end of the window
    /// a count above 1 marks a double click, and the count is reset. isStart stays true during the
    /// wait, so handlers do not open a second window. Example: clicks at 0 s and 0.3 s give count 2
    /// and isDoubleClick true, while a lone click gives count 1 and selects nothing. Three clicks
    /// also count as one double click.
    /// </summary>
    IEnumerator IDoubleClick(DoubleClickVO vo)
    {
        vo.isStart = true;
        vo.isDoubleClick = false;
        yield return new WaitForSeconds(0.5F);

        if (vo.count > 1)
        {
            vo.isDoubleClick = true;
        }
        vo.count = 0;
        vo.isStart = false;
    }

    /// <summary>
    /// Waits for the window, then acts only on a double click whose last click hit the button that
    /// opened it. An active button is emptied from its cell: from its group's cell in main mode, or
    /// from the shared universal cell in alternative mode. An active fighter in main mode matches
    /// no branch and stays. An inactive button is selected in the mode the opening click asked for.
    /// </summary>
    IEnumerator IOnSelect(AlternativeButton button, bool isMainButton = true)
    {
        // Yielding the started coroutine suspends this one until the whole window has elapsed and
        // the flags are final.
        yield return StartCoroutine(IDoubleClick(doubleClick));

        if (doubleClick.isDoubleClick && lastButton == button)
        {
            if (button.activeBtn)
            {
                if (button.group == UIGroups.Gun && button.isMainBtnActive == true)
                {
                    view.gunCell.DestroyItem();
                }

                else if (button.group == UIGroups.Spell && button.isMainBtnActive == true)
                {
                    view.spellCell.DestroyItem();
                }

                else if (button.group == UIGroups.Tactic && button.isMainBtnActive == true)
                {
                    view.tacticCell.DestroyItem();
                }

                else if (button.group == UIGroups.Shield && button.isMainBtnActive == true)
                {
                    view.shieldCell.DestroyItem();
                }

                else if (button.isMainBtnActive == false)
                {
                    view.universalCell.DestroyItem();
                }
            }
            else
            {
                OnSelectButton(button, isMainButton);
            }
        }
    }

    /// <summary>
    /// A left click counts toward a double click that selects in main mode. Only the first click of
    /// a window starts IOnSelect; later clicks just raise the count and move lastButton.
    /// </summary>
    protected void OnPointerClickAlternativeButton(PointerEventData data, GameObject obj)
    {
        var button = obj.GetComponent<AlternativeButton>();

        if (data.button == PointerEventData.InputButton.Left)
        {
            lastButton = button;
            doubleClick.count++;
            if (!doubleClick.isStart)
            {
                StartCoroutine(IOnSelect(button));
            }
        }
        else if (data.button == PointerEventData.InputButton.Right) 
        {
            // A right click does the same for alternative mode, but only for the four groups that
            // have a second slot.
            if (button.group == UIGroups.Gun || button.group == UIGroups.Spell || button.group == UIGroups.Tactic || button.group == UIGroups.Shield)
            {
                // Right clicks on an active button are ignored here, so emptying a cell always
                // takes a left double click.
                if (!button.activeBtn)
                {
                    lastButton = button;
                    doubleClick.count++;

                    if (!doubleClick.isStart)
                    {
                        StartCoroutine(IOnSelect(button, false));
                    }
                }
            }
        }
    }

    /// <summary>
    /// Plays the animation preloaded under the button's GameObject name; the base-event form
    /// further down does the same for Select events.
    /// </summary>
    protected void OnPointerClickEquipmentButton(PointerEventData data, GameObject obj)
    {
        var button = obj.GetComponent<AlternativeButton>();
        Constructor.Manager.videoPlayerController.PlayAnimation(button.name, true);
    }

    /// <summary>
    /// Highlights cells related to the hovered one, and the colours stay until OnPointerExitSlot
    /// resets them. Hovering an equipment slot (a DnDEquipmentCell) recolours the other cells that
    /// are not equipment slots. Hovering any other cell recolours only when that cell's item is
    /// active.
    /// </summary>
    protected void OnPointerEnterSlot(PointerEventData data, GameObject obj)
    {
        var cell = obj.GetComponent<DragAndDropCell>();
        var dnDCell = obj.GetComponent<DnDEquipmentCell>();

        // For a filled slot, cells holding an item with the same GameObject name and at least one
        // shared equipment type get activateColor, on their full colour only. For an empty slot,
        // every such cell starts at blockColor and switches to selectColor if it shares any type
        // with the slot, which shows which items could go there.
        if (dnDCell)
        {
            foreach (var item in view.cells)
            {
                if (!item.GetComponent<DnDEquipmentCell>())
                {
                    if (dnDCell.GetItem())
                    {
                        if (item.GetItem())
                        {
                            foreach (var gr in dnDCell.equipmentTypes)
                            {
                                if (item.equipmentTypes.Contains(gr))
                                {
                                    if (item.GetItem().name == dnDCell.GetItem().name)
                                    {
                                        item.full = item.activateColor;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        item.full = item.blockColor;
                        item.empty = item.blockColor;
                        foreach (var gr in dnDCell.equipmentTypes)
                        {
                            if (item.equipmentTypes.Contains(gr))
                            {
                                item.full = item.selectColor;
                                item.empty = item.selectColor;
                                break;
                            }
                        }

                    }

                    item.UpdateBackgroundState();
                }
            }
        }
        else if(cell)
        {
            // The hovered cell's item must carry an AlternativeButton. An active item lights every
            // other cell holding an item of the same name, in both the full and empty colours.
            if(cell.GetItem() != null && cell.GetItem().GetComponent<AlternativeButton>().activeBtn == true)
            {
                foreach (var item in view.cells)
                {
                    if (item.GetInstanceID() != cell.GetInstanceID())
                    {
                        if (item.GetItem() != null && cell.GetItem() != null)
                        {
                            if (item.GetItem().name == cell.GetItem().name)
                            {
                                item.full = item.activateColor;
                                item.empty = item.activateColor;
                                item.UpdateBackgroundState();
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Resets every cell, not only the highlighted ones, to the deactivated colours; it runs only
    /// for objects that carry a DragAndDropCell.
    /// </summary>
    protected void OnPointerExitSlot(PointerEventData data, GameObject obj)
    {
        var cell = obj.GetComponent<DragAndDropCell>();
        if (cell)
        {
            foreach (var item in view.cells)
            {
                item.full = item.deactivateColor;
                item.empty = item.emptyDeactivateColor;
                item.UpdateBackgroundState();
            }
        }
    }

    /// <summary>
    /// This pointer-event overload only shows the description; selection by click goes through
    /// OnPointerClickAlternativeButton.
    /// </summary>
    protected void OnPointerClickButton(PointerEventData data, GameObject obj)
    {
        OnDescription(obj);
    }

    /// <summary>
    /// Fills the description panel for an AlternativeButton and ignores other objects. Each case
    /// finds the group entry whose button is this one and reads its stats from
    /// ShipEquipmentsSettings with the shared constant setup. If no entry matches, the stat fields
    /// keep their previous values and the label text becomes empty.
    /// </summary>
    void OnDescription(GameObject obj)
    {
        var button = obj.GetComponent<AlternativeButton>();
        if (button == null)
        {
            return;
        }

        // The primary row has to be re-enabled here because the tactic case hides it.
        if (!view.primaryDescriptionName.activeSelf)
        {
            view.primaryDescriptionName.SetActive(true);
        }

        var primaryText = "";

        switch (button.group)
        {
            case UIGroups.Gun:
                foreach (var power in Constructor.Manager.firstGun.AllPowers)
                {
                    if (power.alterButton == button)
                    {
                        // Gun values come from the two firing modes: each icon is looked up by
                        // that mode's shotParameters stat, and each number is that mode's
                        // shotCost.
                        var gun = ShipEquipmentsSettings.GetGun(power.power, Common.manager.constantSetupScriptable);

                        view.primaryIcon.sprite = GetIconStat(gun.mainMode.shotParameters).icon;
                        view.primaryCountText.text = gun.mainMode.shotCost.ToString();

                        view.alternativeDescriptionName.SetActive(true);
                        view.alternativeIcon.sprite = GetIconStat(gun.alternativeMode.shotParameters).icon;
                        view.alternativeCountText.text = gun.alternativeMode.shotCost.ToString();

                        primaryText = "Primary";
                        break;
                    }
                }
                break;
            // Shields and fighters both show their damage resistance next to the Armor icon and
            // hide the alternative row.
            case UIGroups.Shield:
                foreach (var shield in Constructor.Manager.shields.AllDominions)
                {
                    if (shield.button == button)
                    {
                        view.primaryIcon.sprite = GetIconStat(Stats.Armor).icon;
                        view.primaryCountText.text = ShipEquipmentsSettings.GetShield(shield.dominion, Common.manager.constantSetupScriptable).resistanceToDamage.ToString();

                        view.alternativeDescriptionName.SetActive(false);
                        view.alternativeIcon.sprite = GetIconStat(Stats.Armor).icon;
                        view.alternativeCountText.text = "";

                        primaryText = "Armor";
                        break;
                    }
                }
                break;
            case UIGroups.Spell:
                foreach (var soul in Constructor.Manager.spells.AllSouls)
                {
                    if (soul.button == button)
                    {
                        // Spells show their cost with the Spirit icon; the loop does not break, so
                        // it keeps scanning after a match.
                        var spell = ShipEquipmentsSettings.GetSpell(soul.soul, Common.manager.constantSetupScriptable);

                        view.primaryIcon.sprite = GetIconStat(Stats.Spirit).icon;
                        view.primaryCountText.text = spell.cost.ToString();

                        view.alternativeDescriptionName.SetActive(false);
                        view.alternativeIcon.sprite = GetIconStat(Stats.Null).icon;
                        view.alternativeCountText.text = "";

                        primaryText = "Cost";
                    }
                }
                break;
            case UIGroups.Tactic:
                // Tactics show no stats, hide both rows and leave the label empty.
                view.primaryIcon.sprite = GetIconStat(Stats.Null).icon;
                view.primaryCountText.text = "";
                view.primaryDescriptionName.SetActive(false);

                view.alternativeDescriptionName.SetActive(false);
                view.alternativeIcon.sprite = GetIconStat(Stats.Null).icon;
                view.alternativeCountText.text = "";
                break;
            case UIGroups.Fighter:
                foreach (var fighter in Constructor.Manager.fighters.AllThrones)
                {
                    if (fighter.button == button)
                    {
                        view.primaryIcon.sprite = GetIconStat(Stats.Armor).icon;
                        view.primaryCountText.text = ShipEquipmentsSettings.GetFighter(fighter.throne, Common.manager.constantSetupScriptable).resistanceToDamage.ToString();

                        view.alternativeDescriptionName.SetActive(false);
                        view.alternativeIcon.sprite = GetIconStat(Stats.Armor).icon;
                        view.alternativeCountText.text = "";

                        primaryText = "Armor";
                        break;
                    }
                }
                break;
        }

        // The header uses the button's GameObject name, the same name the description keys are
        // built from.
        view.header.text = button.name;
        view.primaryText.text = primaryText;

            // Only guns get a two-part localized description, covering the primary and alternative
            // modes. Other groups set their key, which the description's LocaledText translates.
            if (button.group == UIGroups.Gun)
        {
            // For a gun named N the text has four parts: the primary_text heading at size 30, the
            // text_N entry, the alternative_text heading, and the text_alter_N entry.
            view.description.text = "<size=30>" + I18n.Instance.__("primary_text") + "</size>\n";
            view.description.text += I18n.Instance.__("text_" + button.name) + "\n";
            view.description.text += "<size=30>" + I18n.Instance.__("alternative_text") + "</size>\n";
            view.description.text += I18n.Instance.__("text_alter_" + button.name);
        }
        else
        {
            view.description.text = "text_" + button.name;
        }

        // Moves the vertical scrollbar to its 1 end so that a new description does not open at the
        // previous scroll position.
        view.scrollViewDescription.verticalScrollbar.value = 1f;
    }

    /// <summary>
    /// This overload receives the trigger type and ignores active buttons. Select picks main mode.
    /// Deselect picks alternative mode for the four groups with a second slot. Every other case,
    /// including Deselect on a fighter, picks main mode.
    /// </summary>
    protected void OnPointerClickButton(BaseEventData data, GameObject obj, EventTriggerType triggerType)
    {
        var button = obj.GetComponent<AlternativeButton>();
        if (button.activeBtn) { return; }
        if(triggerType == EventTriggerType.Select)
        {
            OnSelectButton(button);
        }
        else if(triggerType == EventTriggerType.Deselect && (button.group == UIGroups.Gun || button.group == UIGroups.Spell || button.group == UIGroups.Tactic || button.group == UIGroups.Shield))
        {
            OnSelectButton(button, false);
        }
        else
        {
            if(button.group == UIGroups.Fighter)
            {
                OnSelectButton(button);
            }
            else
            {
                OnSelectButton(button);
            }
        }
    }

    /// <summary>
    /// Same as the pointer-event form above: plays the preloaded animation named after the button's
    /// GameObject.
    /// </summary>
    protected void OnPointerClickEquipmentButton(BaseEventData data, GameObject obj, EventTriggerType triggerType)
    {
        var button = obj.GetComponent<AlternativeButton>();
        Constructor.Manager.videoPlayerController.PlayAnimation(button.name, true);
    }

    /// <summary>
    /// Makes a button the current choice for its slot. The delegate runs first and dispatches the
    /// installer signal set up by the Register methods. Main mode drops the button's item into its
    /// group's own cell, with the button's parent cell as the source. Fighters instead move the
    /// aura under the button's parent and centre it. Alternative mode always uses the single
    /// universal cell, whatever the group.
    /// </summary>
    void OnSelectButton(AlternativeButton button, bool isMainButton = true)
    {
        if (isMainButton)
        {
            button.mainClick();
        }
        else
        {
            button.alterClick();
        }

        if (isMainButton)
        {
            switch (button.group)
            {
                case UIGroups.Fighter:
                    view.fighterAura.transform.SetParent(button.transform.parent);
                    view.fighterAura.transform.localPosition = Vector3.zero;
                    break;
                case UIGroups.Shield:
                    view.shieldCell.Drop(button.GetComponent<DragAndDropItem>(), button.transform.parent.GetComponent<DragAndDropCell>(), true);
                    break;
                case UIGroups.Gun:
                    view.gunCell.Drop(button.GetComponent<DragAndDropItem>(), button.transform.parent.GetComponent<DragAndDropCell>(), true);
                    break;
                case UIGroups.Spell:
                    view.spellCell.Drop(button.GetComponent<DragAndDropItem>(), button.transform.parent.GetComponent<DragAndDropCell>(), true);
                    break;
                case UIGroups.Tactic:
                    view.tacticCell.Drop(button.GetComponent<DragAndDropItem>(), button.transform.parent.GetComponent<DragAndDropCell>(), true);
                    break;
            }
        }
        else
        {
            view.universalCell.Drop(button.GetComponent<DragAndDropItem>(), button.transform.parent.GetComponent<DragAndDropCell>(), true);
        }

        // The flags are set before rivals are cleared. The group loops skip this button by
        // reference and the cross-group loops never visit its group, so it stays active.
        button.isMainBtnActive = isMainButton;
        button.activeBtn = true;
        // Within the group, every other button in the same mode loses activeBtn, which keeps at
        // most one main and one alternative per group. An alternative choice also clears
        // alternative-mode buttons of the other three slot groups, because they share the
        // universal cell. Example: gun A is the alternative, then spell B is chosen as the
        // alternative; the spell loop skips B and the gun loop clears A.
        switch (button.group)
        {
            case UIGroups.Gun:
                foreach (PowerConstructorParameters power in Constructor.Manager.firstGun.AllPowers)
                {
                    if (power.alterButton != button)
                    {
                        if (power.alterButton.isMainBtnActive == isMainButton)
                        {
                            power.alterButton.activeBtn = false;
                        }
                    }
                }

                if (!isMainButton)
                {
                    foreach (SoulsConstructorParameters soul in Constructor.Manager.spells.AllSouls)
                    {
                        if (soul.button.isMainBtnActive == isMainButton)
                        {
                            soul.button.activeBtn = false;
                        }
                    }

                    foreach (ActsConstructorParameters tactic in Constructor.Manager.tactics.AllActs)
                    {
                        if (tactic.button.isMainBtnActive == isMainButton)
                        {
                            tactic.button.activeBtn = false;
                        }
                    }

                    foreach (DominionsConstructorParameters shield in Constructor.Manager.shields.AllDominions)
                    {
                        if (shield.button.isMainBtnActive == isMainButton)
                        {
                            shield.button.activeBtn = false;
                        }
                    }
                }
                break;
            case UIGroups.Shield:
                foreach (DominionsConstructorParameters shield in Constructor.Manager.shields.AllDominions)
                {
                    if (shield.button != button)
                    {
                        if (shield.button.isMainBtnActive == isMainButton)
                        {
                            shield.button.activeBtn = false;
                        }
                    }
                }
                if (!isMainButton)
                {
                    foreach (PowerConstructorParameters power in Constructor.Manager.firstGun.AllPowers)
                    {
                        if (power.alterButton.isMainBtnActive == isMainButton)
                        {
                            power.alterButton.activeBtn = false;
                        }
                    }

                    foreach (ActsConstructorParameters tactic in Constructor.Manager.tactics.AllActs)
                    {
                        if (tactic.button.isMainBtnActive == isMainButton)
                        {
                            tactic.button.activeBtn = false;
                        }
                    }

                    foreach (SoulsConstructorParameters soul in Constructor.Manager.spells.AllSouls)
                    {
                        if (soul.button.isMainBtnActive == isMainButton)
                        {
                            soul.button.activeBtn = false;
                        }
                    }
                }
                break;
            case UIGroups.Spell:
                foreach (SoulsConstructorParameters soul in Constructor.Manager.spells.AllSouls)
                {
                    if (soul.button != button)
                    {
                        if (soul.button.isMainBtnActive == isMainButton)
                        {
                            soul.button.activeBtn = false;
                        }
                    }
                }
                if (!isMainButton)
                {
                    foreach (PowerConstructorParameters power in Constructor.Manager.firstGun.AllPowers)
                    {
                        if (power.alterButton.isMainBtnActive == isMainButton)
                        {
                            power.alterButton.activeBtn = false;
                        }
                    }

                    foreach (ActsConstructorParameters tactic in Constructor.Manager.tactics.AllActs)
                    {
                        if (tactic.button.isMainBtnActive == isMainButton)
                        {
                            tactic.button.activeBtn = false;
                        }
                    }

                    foreach (DominionsConstructorParameters shield in Constructor.Manager.shields.AllDominions)
                    {
                        if (shield.button.isMainBtnActive == isMainButton)
                        {
                            shield.button.activeBtn = false;
                        }
                    }
                }
                break;
            case UIGroups.Tactic:
                foreach (ActsConstructorParameters tactic in Constructor.Manager.tactics.AllActs)
                {
                    if (tactic.button != button)
                    {
                        if (tactic.button.isMainBtnActive == isMainButton)
                        {
                            tactic.button.activeBtn = false;
                        }
                    }
                }

                if (!isMainButton)
                {
                    foreach (PowerConstructorParameters power in Constructor.Manager.firstGun.AllPowers)
                    {
                        if (power.alterButton.isMainBtnActive == isMainButton)
                        {
                            power.alterButton.activeBtn = false;
                        }
                    }

                    foreach (SoulsConstructorParameters soul in Constructor.Manager.spells.AllSouls)
                    {
                        if (soul.button.isMainBtnActive == isMainButton)
                        {
                            soul.button.activeBtn = false;
                        }
                    }

                    foreach (DominionsConstructorParameters shield in Constructor.Manager.shields.AllDominions)
                    {
                        if (shield.button.isMainBtnActive == isMainButton)
                        {
                            shield.button.activeBtn = false;
                        }
                    }
                }
                break;
            // Fighters have only one slot, so every other fighter is cleared regardless of mode,
            // and the chosen one gets a model under the constructor's fighter parent.
            case UIGroups.Fighter:
                foreach (ThronesConstructorParameters fighter in Constructor.Manager.fighters.AllThrones)
                {
                    if (fighter.button != button)
                    {
                        fighter.button.activeBtn = false;
                    }
                    else
                    {
                        // Builds a pool request at the fighter parent's position, parented there.
                        // Both pool signals get the same request, and vo.newGameObject is read
                        // right after, so the pool handlers must fill it during dispatch.
                        var vo = new PoolObjectVO(fighter.fighterObject,
                            Constructor.Manager.equipmentConstructor.fighterParent.position,
                            Quaternion.identity, Constructor.Manager.equipmentConstructor.fighterParent);
                        Common.CreateObjectInPoolSignal.Dispatch(vo);
                        Common.ReuseObjectInPoolSignal.Dispatch(vo);
                        // The model is scaled by 200 on each axis. The old fighter is hidden
                        // rather than destroyed, and the new one becomes currentFighter.
                        vo.newGameObject.transform.localScale = new Vector3(200f, 200f, 200f);
                        // The first fighter chosen finds no currentFighter and hides nothing.
                        if (Constructor.Manager.equipmentConstructor.currentFighter)
                        {
                            Constructor.Manager.equipmentConstructor.currentFighter.SetActive(false);
                        }
                        Constructor.Manager.equipmentConstructor.currentFighter = vo.newGameObject;
                    }
                }
                break;
        }

        // Dispatched last, when the flags, the cell and the rival buttons are already updated.
        button.ActivateSignal.Dispatch();
    }

    /// <summary>
    /// Resets colours only on cells that hold an item; empty cells keep theirs, unlike
    /// OnPointerExitSlot, which resets all.
    /// </summary>
    void OnDeactivateCell()
    {
        foreach (var item in view.cells)
        {
            if (item.GetItem())
            {
                item.full = item.deactivateColor;
                item.empty = item.emptyDeactivateColor;
                item.UpdateBackgroundState();
            }
        }
    }

    /// <summary>
    /// Every frame while a drag is in progress, with both the dragged item and its source cell set,
    /// this recolours some equipment slots. Slots that are empty or hold an inactive item show
    /// blockColor, or selectColor when they accept the dragged item's equipment type. Slots with an
    /// active item keep their colours.
    /// </summary>
    void Update()
    {
        if(DragAndDropItem.draggedItem && DragAndDropItem.sourceCell)
        {
            foreach (var item in view.cells)
            {
                if (item.GetComponent<DnDEquipmentCell>() != null)
                {
                    // The null check short-circuits, so GetComponent is only called on an existing
                    // item, and that item must carry an AlternativeButton.
                    if (!item.GetItem() || !item.GetItem().GetComponent<AlternativeButton>().activeBtn)
                    {
                        item.full = item.blockColor;
                        item.empty = item.blockColor;
                        if (item.equipmentTypes.Contains(DragAndDropItem.draggedItem.equipmentType))
                        {
                            item.full = item.selectColor;
                            item.empty = item.selectColor;
                        }
                        item.UpdateBackgroundState();
                    }
                }
            }
        }

        // Whether or not a drag is running, each filled equipment slot shows its background only
        // while its item's button is active; empty slots are left as they are.
        foreach (var item in view.cells)
        {
            if (item.GetComponent<DnDEquipmentCell>() != null)
            {
                if (item.GetItem())
                {
                    var button = item.GetItem().GetComponent<AlternativeButton>();
                    item.background.gameObject.SetActive(button.activeBtn);
                }
            }
        }
    }
}
