/*
 * Holds the constructor tutorial's Inspector references: animators for each panel and equipment
 * type, highlight ("RamLight") objects, help text, an arrow, and prefabs for cell backlights. The
 * Tutorial10 commands reach it through Constructor.Manager.constructorTutorialController and
 * toggle these objects and animator bools. Its only behaviour is Init, which hides the video
 * player.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class ConstructorTutorialController : MonoBehaviour
{
    /// <summary>
    /// Private but serialized, so only the Inspector and Init touch it.
    /// </summary>
    [SerializeField]
    private GameObject videoPlayer;

    public Animator equipmentAnimator;

    public Animator descriptionAnimator;

    public Animator statsAnimator;

    public Animator demoAnimator;

    public Animator startAnimator;

    public Animator gunAnimator;
    public Animator shieldAnimator;
    public Animator tacticAnimator;
    public Animator spellAnimator;

    [Space(10)]
    public GameObject equipmentBacklight;

    public GameObject SecondButtonParticles;

    public GameObject arrow;

    public TextMeshProUGUI helpText;

    [Space(10)]
    public GameObject descriptionPanelRamLight;
    public GameObject descriptionNameRamLight;
    public GameObject descriptionPrimaryTypeRamLight;
    public GameObject descriptionsRamLight;

    [Space(10)]
    public GameObject statsPanelRamLight;

    [Space(10)]
    public GameObject demoPanelRamLight;
    public GameObject demoEnemyRamLight;
    public GameObject demoEnemyWaveRamLight;
    /// <summary>
    /// Switched on and off together as a group by the enemy stats step.
    /// </summary>
    public List<GameObject> demoEnemyStatsRamLights = new List<GameObject>();
    public GameObject enemyButtonRamLightPrefab;
    public GameObject demoResetRamLight;

    /// <summary>
    /// One backlight prefab per equipment type. The first gun step passes the gun version to
    /// TutorialFeatures.AddBacklight.
    /// </summary>
    public GameObject backlightGunCellPrefab;
    public GameObject backlightShieldCellPrefab;
    public GameObject backlightTacticCellPrefab;
    public GameObject backlightSpellCellPrefab;
    public GameObject backlightFighterCellPrefab;
    public GameObject backlightUniversalCellPrefab;

    [Space(10)]
    public GameObject backlightStatsName;
    public Transform structureNameImage;

    [Space(10)]
    public GameObject startBtnRamLight;

    /// <summary>
    /// Hides the video player. This is the only state the controller changes itself.
    /// </summary>
    public void Init()
    {
        videoPlayer.SetActive(false);
    }
}
