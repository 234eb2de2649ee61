/*
 * Scene component holding serialized references to the constructor UI: buttons, wave settings,
 * per-category constructors, the ship preview, tutorial and description views. It has no logic of
 * its own. Constructor caches it in Awake and exposes it as Constructor.Manager, and the installer
 * commands reach UIShipConstructor and its UpgradeShip event through it.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ConstructorManager : MonoBehaviour, IConstructorManager
{
    /// <summary>
    /// Read-only accessors over the private serialized fields below, so other code cannot reassign
    /// them.
    /// </summary>
    public Ships.WaveSettings WaveSettings { get { return waveSettings; } }
    public StartCombatButtonActivator StartCombatBtn { get { return startCombatBtn; } }
    public Button EquipTestBtn { get { return equipTestBtn; } }
    public Button MenuBtn { get { return menuBtn; } }

    [SerializeField] private Button equipTestBtn;
    [SerializeField] private Button menuBtn;
    [SerializeField] private StartCombatButtonActivator startCombatBtn;
    [SerializeField] private Ships.WaveSettings waveSettings;
    public EquipmentConstructor equipmentConstructor;

    [Space(20)]
    public PowersConstructor firstGun;
    public ActsConstructor tactics;
    public SoulsConstructor spells;
    public ThronesConstructor fighters;
    public DominionsConstructor shields;

    [Space(10)]
    public UIShipConstructor UIShipConstructor;
    public VideoPlayerController videoPlayerController;
    public List<GameObject> stats = new List<GameObject>();

    public ConstructorTutorialController constructorTutorialController;

    public ConstructorManagerView constructorManagerView;

    public GameObject allUI;
    public GameObject hint;
    public GameObject rogueiliteEquipmentButton;

    /// <summary>
    /// One backlight object per UI group, returned by Constructor.GetSelectBacklight for Gun,
    /// Spell, Tactic and Shield.
    /// </summary>
    [Space(10)]
    public GameObject selectBacklightGun;
    public GameObject selectBacklightSpell;
    public GameObject selectBacklightTactic;
    public GameObject selectBacklightShield;
    public AchievementsDescriptionView achievementsDescriptionView;
    public CombatPopupDescriptionView descriptionView;
    public Button fullScreenButton;
    public RogueliteResourcesText popupText;
    public TextMeshProUGUI winsCount;
}
