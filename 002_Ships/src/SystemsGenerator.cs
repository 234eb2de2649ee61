/*
 * Sets up the pre-battle loadout screen for the current combat mode. Start picks that mode's save
 * slots and, when the save asks for a fresh roll (or the mode is the tutorial), rolls random guns,
 * tactics, shields, fighters and spells. It builds a default ship from the first rolled items and
 * re-enables only the constructor buttons that match the rolls. GetWaveInfo fills the wave panel
 * and rebuilds the enemy icon buttons; Start, the reroll handler and Update all call it after
 * changing the wave. The generate-new flag is cleared one frame later by StopGeneration, so a
 * reload shows the same roll.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SystemsGenerator : MonoBehaviour
{
    /// <summary>
    /// Holds the item counts used for rolling; read from the constant setup at the start of Start,
    /// so it is null before Start runs.
    /// </summary>
    private Settings.GenerateSettings _settings;
    public UnityEngine.UI.Button debugButton;
    public Transform enemyButtonParent;
    public Button enemyButtonPrefab;
    public GameObject equipTestBtn;
    public Transform fighters;
    public Transform firstGuns;
    public Transform equipments;
    public Transform shields;
    public Transform spells;
    public Button startBtn;
    public Transform tactics;
    public Text waveAttack;
    public Text waveDefence;
    public Text WaveInfoText;
    public Text waveSpeed;


    public GameObject winLoseCountPanel;
    public NewLocaledText winCountText;
    public NewLocaledText loseCountText;

    public GameObject roguelitePanel;
    public NewLocaledText fuelCountText;

    public Button resetBtn;
    public NewLocaledText rerollCountText;
    [HideInInspector]
    public List<UnityEngine.UI.Button> enemyButton = new List<UnityEngine.UI.Button>();
    /// <summary>
    /// Counts rerolls since this component was created; it is not saved, starts at zero on each
    /// load, and gates the Six effect at two or more.
    /// </summary>
    private int rerollCurrentBattle = 0;


    protected void Start()
    {
        UnityEngine.Debug.Log("Generate");

        // The debug button is optional at start; when present its Button component is switched on.
        if (debugButton != null)
        {
            debugButton.GetComponent<Button>().enabled = true;
        }

        // The equipment test button stays hidden unless the key combination in Update reveals it.
        equipTestBtn.SetActive(false);
        _settings = Common.manager.constantSetupScriptable.generatorSettings;

        ShipSlot ss = Common.manager.SaveManager.LoadCurrentSaveData();

        // Текущая комбинация
        CombatType _currentType = GameManager.instance.CurrentType;

        AdditionalData _additional = null;
        ShipData _shipData = null;
        // Chooses which save slots to read and write for this mode; an unknown mode gets fresh
        // objects that are not part of the loaded slot, and an error is logged.
        switch (_currentType)
        {
            case CombatType.EternalBattle:
                _additional = ss.skirmishCombatData;
                _shipData = ss.skirmishShipData;
                break;
            case CombatType.WarpNine:
                _additional = ss.warpNineCombatData;
                _shipData = ss.warpNineShipData;
                break;
            case CombatType.Roguelite:
                _additional = ss.rogueliteCombatData;
                _shipData = ss.rogueliteShipData;
                break;
            case CombatType.TutorialCombat:
                _additional = ss.tutorialCombatData;
                _shipData = ss.tutorialShipData;
                break;
            default:
                _additional = new AdditionalData();
                _shipData = new ShipData();
                UnityEngine.Debug.LogError("New ship data and combat data.");
                break;
        }

        // Every cell is hidden first; ShowObjects later re-enables only the parents of buttons
        // whose item was rolled, so unrolled items stay invisible.
        foreach (DragAndDropCell item in equipments.GetComponentsInChildren<DragAndDropCell>())
        {
            item.gameObject.SetActive(false);
        }

        foreach (DragAndDropCell item in fighters.GetComponentsInChildren<DragAndDropCell>())
        {
            item.gameObject.SetActive(false);
        }

        // Roguelite waves come from the saved waveID rather than from the freshly generated index.
        if(Common.manager.gameManager.CurrentType == CombatType.Roguelite)
        {
            Constructor.Manager.WaveSettings.GenerateNewIndex(); 
            Constructor.Manager.WaveSettings.SetWave(Common.manager.SaveManager.LoadRogueliteData().waveID);
        }
      

        // Rolls new items only when the save flags this mode for regeneration; the tutorial rolls
        // every time.
        if (Common.manager.SaveManager.ShouldGenerateNew(Common.manager.gameManager.CurrentType) || Common.manager.gameManager.CurrentType == CombatType.TutorialCombat)
        {
            // Eternal and tutorial modes pick a random wave and take their counts from the
            // generator settings.
            if(Common.manager.gameManager.CurrentType == CombatType.EternalBattle || Common.manager.gameManager.CurrentType == CombatType.TutorialCombat)
            {
                Constructor.Manager.WaveSettings.GenerateNewIndex();
                Constructor.Manager.WaveSettings.SetWave(Constructor.Manager.WaveSettings.currentGeneredIndex);
                _additional.generatedGuns = Generate<GunNames>(_settings.powersCount);
                _additional.generatedTactics = Generate<TacticNames>(_settings.actsCount);
                _additional.generatedShields = Generate<ShieldNames>(_settings.dominionsCount);
                _additional.generatedFighters = Generate<FighterNames>(_settings.thronesCount);
                _additional.generatedSpells = Generate<SpellNames>(_settings.spellsCount);
                resetBtn.onClick.AddListener(OnResetBtn);
            }
            else if (Common.manager.gameManager.CurrentType == CombatType.Roguelite)
            {
                RogueliteData data = Common.manager.SaveManager.LoadRogueliteData();

                // Fuel consumption sets how many of each item are rolled. Fuel 0 gives 1, fuel 1
                // gives 2, and fuel 3 gives 3. Guns use 2 whenever the count is 1, so there are
                // always at least two guns to choose from.
                int count = 1;
                if (data.consumptionFuel == 0)
                {
                    count = 1;
                }
                else if (data.consumptionFuel == 1)
                {
                    count = 2;
                }
                else
                {
                    count = data.consumptionFuel;
                }

                _additional.generatedGuns = Generate <GunNames>(count == 1 ? 2 : count);
                _additional.generatedTactics = Generate<TacticNames>(count);
                _additional.generatedShields = Generate<ShieldNames>(count);
                _additional.generatedFighters = Generate<FighterNames>(_settings.thronesCount);
                _additional.generatedSpells = Generate<SpellNames>(count);
                resetBtn.onClick.AddListener(OnResetBtn);
            }



            // The default loadout takes the first entry of each sorted roll. A second gun is
            // filled only if at least two guns were rolled; all other second slots are set to
            // Null.
            _shipData.ClearGear();
            _shipData.tactic = _additional.generatedTactics[0];
            _shipData.firstGun = _additional.generatedGuns[0];
            _shipData.spell = _additional.generatedSpells[0];
            _shipData.fighter = _additional.generatedFighters[0];
            _shipData.shield = _additional.generatedShields[0];
            if (_additional.generatedGuns.Count > 1)
            {
                _shipData.secondGun = _additional.generatedGuns[1];
            }
            else
            {
                _shipData.secondGun = GunNames.Null;
            }
            _shipData.secondSpell = SpellNames.Null;
            _shipData.secondTactic = TacticNames.Null;           
            _shipData.secondShield = ShieldNames.Null;


            // The ship is saved now, and the coroutine clears the generate flag at the end of the
            // frame, so reopening the screen reuses these rolls instead of rolling again.
            Common.manager.SaveManager.SaveShipSlot(_shipData, _currentType);
            StartCoroutine(StopGeneration(_currentType));
            // The wave panel is filled here only on the roll path.
            GetWaveInfo();

        }
        else  if (Common.manager.gameManager.CurrentType == CombatType.EternalBattle ||
                 Common.manager.gameManager.CurrentType == CombatType.Roguelite)
        {
            // Without a new roll the saved items are kept, but Eternal and Roguelite still get the
            // reroll handler.
            resetBtn.onClick.AddListener(OnResetBtn);
        }




        // Включаем созданное оружие
        ShowObjects(UIGroups.Gun, _additional.generatedGuns);
        // Each category's saved list decides which buttons reappear, whether it was rolled just
        // now or loaded from the save.
        ShowObjects(UIGroups.Tactic, _additional.generatedTactics);
        ShowObjects(UIGroups.Shield, _additional.generatedShields);
        ShowObjects(UIGroups.Fighter, _additional.generatedFighters);
        ShowObjects(UIGroups.Spell, _additional.generatedSpells);

        // Eternal shows win and loss counts, Roguelite shows fuel, and any other mode shows
        // neither panel.
        if (Common.manager.gameManager.CurrentType == CombatType.EternalBattle)
        {
            winCountText.text = (Common.manager.SaveManager.LoadCurrentCombatData().winCount).ToString();
            loseCountText.text = (Common.manager.SaveManager.LoadCurrentCombatData().loseCount).ToString();
            roguelitePanel.SetActive(false);
            winLoseCountPanel.SetActive(true);
        }
        else if (Common.manager.gameManager.CurrentType == CombatType.Roguelite)
        {
            fuelCountText.text = Common.manager.SaveManager.LoadRogueliteData().fuel.ToString();
            roguelitePanel.SetActive(true);
            winLoseCountPanel.SetActive(false);
        }
        else
        {
            winLoseCountPanel.SetActive(false);
            roguelitePanel.SetActive(false);
        }

        // Rerolling is allowed only while resets remain; OnResetBtn recomputes this after every
        // press.
        resetBtn.interactable = Common.manager.SaveManager.LoadCurrentCombatData().resetCount > 0;
    }

    private void OnResetBtn()
    {
        // A roguelite run holding Sixteen equipment ignores the reroll button entirely, even
        // though the listener is attached.
        if (Common.manager.gameManager.CurrentType == CombatType.Roguelite && Common.manager.SaveManager.LoadRogueliteData().equipment.Contains(RogueliteEquipmentName.Sixteen))
        {
            return;
        }


        if (Common.manager.SaveManager.LoadCurrentCombatData().resetCount > 0)
        {

            if (Common.manager.gameManager.CurrentType == CombatType.Roguelite)
            {
                RogueliteData rogueliteData = Common.manager.SaveManager.LoadRogueliteData();

                // A roguelite reroll keeps the boss or non-boss kind of the current wave (a boss
                // drone is present) and its tier. The new index is then written to the roguelite
                // save so a reload shows the same wave.
                Constructor.Manager.WaveSettings.GenerateNewIndex(
                    Constructor.Manager.WaveSettings.waves[rogueliteData.waveID].boss.drone != null,
                    Constructor.Manager.WaveSettings.waves[rogueliteData.waveID].tier, true);

                rogueliteData.waveID = Constructor.Manager.WaveSettings.currentGeneredIndex;

                Common.manager.SaveManager.SaveRogueliteData(rogueliteData);
            }
            else
            {
                // Other modes reroll through the single-argument overload.
                Constructor.Manager.WaveSettings.GenerateNewIndex(true);
            }

            Achievements.AchievementManager.Instance.AddStacksToAchievement("RESET_BTN_ACH", 1, false);  

            // Focus moves to the start button after the reroll.
            startBtn.Select();
            // The chosen index is applied before GetWaveInfo reads the current wave, so the panel
            // shows the new enemies.
            Constructor.Manager.WaveSettings.SetWave(Constructor.Manager.WaveSettings.currentGeneredIndex);
            GetWaveInfo();
            rerollCurrentBattle++;

            // With Six equipment, the second reroll in this battle adds a one-time temporary Six
            // effect, unless one is already active. It is added to the list on the object
            // LoadRogueliteData returns, and the save event fires right after.
            if (Common.manager.gameManager.CurrentType == CombatType.Roguelite &&
                Common.manager.SaveManager.LoadRogueliteData().equipment.Contains(RogueliteEquipmentName.Six) &&
                !Common.manager.SaveManager.LoadRogueliteData().ContainsTempEffect(RogueliteEquipmentName.Six) && rerollCurrentBattle >= 2)
            {
                Debug.Log("Add temp effect six");
                Common.manager.SaveManager.LoadRogueliteData().tempEffects.Add(new RogueliteData.TempEffect(RogueliteEquipmentName.Six,1,1));
            }
            GlobalSaveAction.save.Invoke(Screens.Constructor);
        }

        resetBtn.interactable = Common.manager.SaveManager.LoadCurrentCombatData().resetCount > 0;
    }

    /// <summary>
    /// Activates every direct child of the given parent, showing all items of that category
    /// regardless of the roll.
    /// </summary>
    private void EnableCheatSystem(Transform parent)
    {
        foreach (Transform gg in parent)
        {
            gg.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Waits until the end of the current frame, then clears the mode's generate flag and fires the
    /// constructor save.
    /// </summary>
    System.Collections.IEnumerator StopGeneration(CombatType combatType)
    {
        yield return new WaitForEndOfFrame();
        Common.manager.SaveManager.SetGenerateNew(combatType, false);
        GlobalSaveAction.save.Invoke(Screens.Constructor);
    }


    /// <summary>
    /// Returns count distinct random values of enum T, sorted ascending. Any value named null, in
    /// any letter case, is rejected and redrawn, as is any value already picked. For example, count
    /// 2 over A, B and Null might draw B, then Null and B again, then A, giving A, B after sorting.
    /// Count must not exceed the number of non-Null values, or the redraw loop cannot finish.
    /// </summary>
    private List<T> Generate<T>(int count)
    {
        List<T> __listValues = new List<T>();

        for (int i = 0; i < count; i++)
        {
            T value = EnumFeatures.RandomEnumValue<T>();
            while (__listValues.Contains(value) || value.ToString().ToLower() == "null")
            {
                value = EnumFeatures.RandomEnumValue<T>();
            }
            __listValues.Add(value);
        }

        __listValues.Sort();
        return __listValues;
    }

    /// <summary>
    /// Matches items to constructor entries by comparing their ToString names, so the enum names
    /// must equal the entries' names exactly. It activates the parent object of each matching
    /// button, which undoes the hiding done in Start. Groups not listed do nothing.
    /// </summary>
    private void ShowObjects<T>(UIGroups groups, List<T> array)
    {
        
        switch (groups)
        {
            case UIGroups.Gun:
                foreach (T item in array)
                {
                    foreach (PowerConstructorParameters powers in Constructor.Manager.firstGun.AllPowers)
                    {
                        if (powers.power.ToString() == item.ToString())
                        {
                            powers.alterButton.transform.parent.gameObject.SetActive(true);
                        }
                    }
                }
                break;
            case UIGroups.Shield:
                foreach (T item in array)
                {
                    foreach (DominionsConstructorParameters shields in Constructor.Manager.shields.AllDominions)
                    {
                        if (shields.dominion.ToString() == item.ToString())
                        {
                            shields.button.transform.parent.gameObject.SetActive(true);
                        }
                    }
                }
                break;
            case UIGroups.Tactic:
                foreach (T item in array)
                {
                    foreach (ActsConstructorParameters acts in Constructor.Manager.tactics.AllActs)
                    {
                        if (acts.act.ToString() == item.ToString())
                        {
                            acts.button.transform.parent.gameObject.SetActive(true);
                        }
                    }
                }
                break;
            case UIGroups.Spell:
                foreach (T item in array)
                {
                    foreach (SoulsConstructorParameters souls in Constructor.Manager.spells.AllSouls)
                    {
                        if (souls.soul.ToString() == item.ToString())
                        {
                            souls.button.transform.parent.gameObject.SetActive(true);
                        }
                    }
                }
                break;
            case UIGroups.Fighter:
                foreach (T item in array)
                {
                    foreach (ThronesConstructorParameters throns in Constructor.Manager.fighters.AllThrones)
                    {
                        if (throns.throne.ToString() == item.ToString())
                        {
                            throns.button.transform.parent.gameObject.SetActive(true);
                        }
                    }
                }
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// GetKey is true on every frame a key is held, so holding F2 rolls and shows a new wave each
    /// frame.
    /// </summary>
    void Update()
    {
        if (Input.GetKey(KeyCode.F2))
        {
            Constructor.Manager.WaveSettings.GenerateNewIndex();
            Constructor.Manager.WaveSettings.SetWave(Constructor.Manager.WaveSettings.currentGeneredIndex);
            GetWaveInfo();
        }

        // The combination Left Shift, Left Control, Left Alt, W and N turns on the debug button
        // and adds a listener to it. The first click reveals every item in all five categories. It
        // then swaps its own listener for one that steps through the wave indices from 0 upward,
        // using an index captured in the closure.
        if (Input.GetKey(KeyCode.LeftShift) && Input.GetKey(KeyCode.LeftControl) && Input.GetKey(KeyCode.LeftAlt) && Input.GetKey("w") && Input.GetKey("n"))
        {
            debugButton.GetComponent<Button>().enabled = true;
            equipTestBtn.SetActive(true);
            debugButton.onClick.AddListener(delegate {
                EnableCheatSystem(fighters);
                EnableCheatSystem(firstGuns);
                EnableCheatSystem(spells);
                EnableCheatSystem(tactics);
                EnableCheatSystem(shields);
                UnityEngine.Debug.Log("CHEAT MODE ENABLED!");
                int index = 0;
                debugButton.onClick.RemoveAllListeners();
                debugButton.onClick.AddListener(delegate {
                    Constructor.Manager.WaveSettings.SetWave(index++);
                    GetWaveInfo();
                });
            });
        }

    }

    /// <summary>
    /// Reads the current wave into a fresh info object and shows its name, attack, defence, speed
    /// and remaining reset count. It then rebuilds the enemy buttons, with the boss first if there
    /// is one, followed by each enemy in order.
    /// </summary>
    public void GetWaveInfo()
    {
        Ships.WaveInfoVO vo = new Ships.WaveInfoVO();
        Constructor.Manager.WaveSettings.GetCurrentWaveInfo(vo);

        rerollCountText.text = "x" + Common.manager.SaveManager.LoadCurrentCombatData().resetCount.ToString();
        WaveInfoText.text = vo.waveName;
        waveAttack.text = vo.attack.ToString();
        waveDefence.text = vo.defence.ToString();
        waveSpeed.text = vo.speed.ToString();

        foreach (Button button in enemyButton)
        {
            Destroy(button.gameObject);
        }
        enemyButton.Clear();

        // The view is looked up on every call and gets each new button so clicking it plays that
        // enemy's video.
        ConstructorManagerView managerView = FindObjectOfType<ConstructorManagerView>();

        if (vo.boss != null)
        {
            AlternativeButton button = Instantiate(enemyButtonPrefab.gameObject, enemyButtonParent).GetComponent<AlternativeButton>();
            button.name = vo.boss.name;
            button.GetComponent<DescriptionPublisher>()._descriptionLable = Constructor.Manager.hint.transform;
            // Icons are loaded from Resources under EnemyIcons, using the enemy's name as the file
            // name.
            button.transform.GetChild(0).GetComponent<Image>().sprite = Resources.Load<Sprite>("EnemyIcons/" + vo.boss.name);
            enemyButton.Add(button);
            
            managerView.AddButtonVideoPlayAfterClick(button);
        }
        
        foreach (Ships.Enemy vs in vo.enemies)
        {
            AlternativeButton button = Instantiate(enemyButtonPrefab.gameObject, enemyButtonParent).GetComponent<AlternativeButton>();

            button.GetComponent<DescriptionPublisher>()._descriptionLable = Constructor.Manager.hint.transform;
            button.name = vs.name;
            button.transform.GetChild(0).GetComponent<Image>().sprite = Resources.Load<Sprite>("EnemyIcons/" + vs.name);
            enemyButton.Add(button);
            
            managerView.AddButtonVideoPlayAfterClick(button);
        }
        
        
    }
}
