/*
 * Sets up the ship constructor scene around one static instance. Awake keeps the first copy,
 * caches the sibling ConstructorManager and TutorialManager, and binds each installer signal to a
 * new command object. Other code reaches those signals and the manager through the static
 * properties, which all read the stored instance, so they work only after Awake has run. Start
 * then dispatches AppStartSignal, whose listener was added in Awake, so the start command runs
 * after the wiring is in place.
 */
using UnityEngine;

[RequireComponent(typeof(ConstructorManager))]
[RequireComponent(typeof(TutorialManager))]
public class Constructor : MonoBehaviour
{
    private ConstructorManager manager;
    private TutorialManager tutorialManager;

    private static Constructor instance;
    /// <summary>
    /// The bool argument on the gun, tactic, spell and shield signals tells the bound command to
    /// fill the first slot (true) or the second slot (false).
    /// </summary>
    private Signal<GunNames, bool> gunInstallerSignal = new Signal<GunNames, bool>();
    private Signal<TacticNames, bool> tacticInstallerSignal = new Signal<TacticNames, bool>();
    private Signal<SpellNames, bool> spellInstallerSignal = new Signal<SpellNames, bool>();
    private Signal<FighterNames> fighterInstallerSignal = new Signal<FighterNames>();
    private Signal<ShieldNames, bool> shieldInstallerSignal = new Signal<ShieldNames, bool>();
    private Signal loadTestEquipSceneSignal = new Signal();

    public Signal AppStartSignal = new Signal();

    public void Awake()
    {
        // A later copy destroys its own game object and returns, so the first instance and its
        // signals stay in place.
        if (instance != null)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        manager = GetComponent<ConstructorManager>();
        tutorialManager = GetComponent<TutorialManager>();

        gunInstallerSignal.AddListener(new PowerInstallerCommand().Execute);
        tacticInstallerSignal.AddListener(new ActsInstallerCommand().Execute);
        spellInstallerSignal.AddListener(new SoulsInstallerCommand().Execute);
        fighterInstallerSignal.AddListener(new FighterInstallerCommand().Execute);
        shieldInstallerSignal.AddListener(new ShieldInstallerCommand().Execute);
        loadTestEquipSceneSignal.AddListener(new LoadTestEquipSceneCommand().Execute);

        AppStartSignal.AddListener(new ConstructorStartCommand().Execute);

        Common.TutorialManager = tutorialManager;

        Common.manager.AchievementsDescriptionView = manager.achievementsDescriptionView;

        // The wins counter's parent is hidden in every combat type except EternalBattle.
        if (Common.manager.gameManager.CurrentType != CombatType.EternalBattle)
            manager.winsCount.transform.parent.gameObject.SetActive(false);
    }

    private void Start() => AppStartSignal.Dispatch();

    public static ConstructorManager Manager { get { return instance.manager; } }
    public static GameObject GetSelectBacklight(UIGroups group)
    {
        switch (group)
        {
            case UIGroups.Gun:
                return Manager.selectBacklightGun;
            case UIGroups.Tactic:
                return Manager.selectBacklightTactic;
            case UIGroups.Shield:
                return Manager.selectBacklightShield;
            case UIGroups.Spell:
                return Manager.selectBacklightSpell;
        }
        // Groups without a case here return null.
        return default;
    }
    public static Signal<GunNames, bool> GunInstallerSignal { get { return instance.gunInstallerSignal; } }
    public static Signal<TacticNames, bool> TacticInstallerSignal { get { return instance.tacticInstallerSignal; } }
    public static Signal<SpellNames, bool> SpellInstallerSignal { get { return instance.spellInstallerSignal; } }
    public static Signal<FighterNames> FighterInstallerSignal { get { return instance.fighterInstallerSignal; } }
    public static Signal<ShieldNames, bool> ShieldInstallerSignal { get { return instance.shieldInstallerSignal; } }
    public static Signal LoadTestEquipSceneSignal { get { return instance.loadTestEquipSceneSignal; } }
    public static TutorialManager TutorialManager { get { return instance.tutorialManager; } }
}
