/*
 * Acts as the combat scene's hub. One instance owns every combat signal and exposes them, along
 * with the CombatManager and TutorialManager on the same object, through static properties. Awake
 * records the instance, publishes manager views into Common.manager and binds commands to some
 * signals. Start then dispatches the private start signal, which runs CombatStartCommand. Other
 * signals get no listener here; code such as the formation mediator subscribes through the static
 * properties. Every accessor dereferences the instance, so it is usable only after this Awake has
 * run.
 */
using Achievements;
using Ships;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;
using Weapons;

/// <summary>
/// Unity adds these components when Combat is added, so the GetComponent calls in Awake find them.
/// </summary>
[RequireComponent(typeof(CombatManager))]
[RequireComponent(typeof(TutorialManager))]
public class Combat:MonoBehaviour
{
    private CombatManager manager;
    private TutorialManager tutorialManager;
    
    
    /// <summary>
    /// Set in Awake; the last Combat to wake replaces the previous one for all static accessors.
    /// </summary>
    private static Combat instance;
    /// <summary>
    /// No accessor exposes this signal, so it is dispatched only from Start.
    /// </summary>
    private Signal appStartSignal = new Signal(); 
    private FKeySignal fKeySignal = new FKeySignal();
    private Signal winSignal = new Signal();
    private Signal loseSignal = new Signal();
    private Signal<Collider2D,Projectile> projectileCollisionSignal = new Signal<Collider2D, Projectile>();
    private Signal playerDeathSignal = new Signal();
    private Signal<float> playerRestoreSpiritSignal = new Signal<float>();
    /// <summary>
    /// The formation mediator listens here to turn a bottom-border hit into a loss.
    /// </summary>
    private Signal<Enemy,GameObject> enemyHitSmthSignal = new Signal<Enemy,GameObject>();
    private Signal<GameObject,GameObject> onEnemiesCollision = new Signal<GameObject, GameObject>();
    private Signal<EnemyCollisionVO> onEnemiesCollisionSignal = new Signal<EnemyCollisionVO>();
    private SpaceKeySignal spaceKeySignal=new SpaceKeySignal();
    private LeftControlKeySignal leftControlKeySignal = new LeftControlKeySignal();
    private TripleSpeedSignal tripleSpeedSignal = new TripleSpeedSignal();
    private Pause pause = new Pause();
    private PauseSignal pauseSignal = new PauseSignal();
    private LeftMovingSignal leftMovingSignal = new LeftMovingSignal();
    private RightMovingSignal rightMovingSignal = new RightMovingSignal();
    private MainFireLeftPower mainFireLeftPower = new MainFireLeftPower();
    private MainFireRightPower mainFireRightPower = new MainFireRightPower();
    private AlterFireLeftPower alterFireLeftPower = new AlterFireLeftPower();
    private AlterFireRightPower alterFireRightPower = new AlterFireRightPower();

    private ChangeFireMode changeFireMode = new ChangeFireMode();

    private SoulFire soulFire = new SoulFire();
    private SecondSoulFire secondSoulFire = new SecondSoulFire();
    
    private CreateProjectileSignal createProjectileSignal = new CreateProjectileSignal();

    private ImmuneDamageShipBuff immuneDamageShipBuff = new ImmuneDamageShipBuff();

    private CommunionAlterDebuffCommand _communionAlterDebuffCommand = new CommunionAlterDebuffCommand();

    // Wave signals
    private SpawnEnemySignal spawnEnemySignal = new SpawnEnemySignal();
    /// <summary>
    /// Bound in Awake; creation runs immediately, while the player ship, win/lose and
    /// formation-init commands are queued.
    /// </summary>
    private CreateEnemySignal createEnemySignal = new CreateEnemySignal();
    private CreatePlayerShipSignal createPlayerShipSignal = new CreatePlayerShipSignal();
    private InitWinLoseManagerSignal initWinLoseManagerSignal = new InitWinLoseManagerSignal();
    private InitEnemyFormationSignal initEnemyFormationSignal = new InitEnemyFormationSignal();
    private Signal endCombatStartSignal = new Signal();

    /// <summary>
    /// Throws if read before any Combat has woken, because instance is still null.
    /// </summary>
    public static CombatManager Manager
    {
        get { return instance.manager; }
    }

    public static MonoBehaviour mono
    {
        get { return instance; }
    }

    public static TutorialManager TutorialManager
    {
        get { return instance.tutorialManager; }
    }

    public static FKeySignal FKeySignal
    {
        get { return instance.fKeySignal; }
    }
    
    /// <summary>
    /// Assigning a new signal drops every listener attached to the old one, including end-of-combat
    /// handlers.
    /// </summary>
    public static Signal WinSignal
    {
        get{ return instance.winSignal; }
        set { instance.winSignal = value; }
    }

    public static Signal LoseSignal
    {
        get { return instance.loseSignal; }
        set { instance.loseSignal = value; }
    }
    
    public static Signal<Collider2D,Projectile> ProjectileCollisionSignal
    {
        get { return instance.projectileCollisionSignal; }
    }

    public static Signal PlayerDeathSignal
    {
        get { return instance.playerDeathSignal; }
        set { instance.playerDeathSignal = value; }
    }

    public static Signal<float> PlayerRestoreSpiritSignal
    {
        get { return instance.playerRestoreSpiritSignal; }
    }

    public static Signal<Enemy,GameObject> EnemyHitSmthSignal
    {
        get { return instance.enemyHitSmthSignal; }
    }
    
    public static Signal<GameObject, GameObject> OnEnemiesCollision
    {
        get { return instance.onEnemiesCollision; }
        set { instance.onEnemiesCollision = value; }
    }
    public static Signal<EnemyCollisionVO> OnEnemiesCollisionSignal
    {
        get { return instance.onEnemiesCollisionSignal; }
        set { instance.onEnemiesCollisionSignal = value; }
    }

    public static SpaceKeySignal SpaceKeySignal
    {
        get { return instance.spaceKeySignal; }
        set { instance.spaceKeySignal = value; }
    }
    public static LeftControlKeySignal LeftControlKeySignal
    {
        get { return instance.leftControlKeySignal; }
        set { instance.leftControlKeySignal = value; }
    }
    public static TripleSpeedSignal TripleSpeed
    {
        get { return instance.tripleSpeedSignal; }
        set { instance.tripleSpeedSignal = value; }
    }
    public static Pause Pause
    {
        get { return instance.pause; }
        set { instance.pause = value; }
    }
    public static PauseSignal PauseSignal
    {
        get { return instance.pauseSignal; }
        set { instance.pauseSignal = value; }
    }
    public static LeftMovingSignal LeftMovingSignal
    {
        get { return instance.leftMovingSignal; }
        set { instance.leftMovingSignal = value; }
    }
    public static RightMovingSignal RightMovingSignal
    {
        get { return instance.rightMovingSignal; }
        set { instance.rightMovingSignal = value; }
    }

    public static MainFireLeftPower MainFireLeftPower
    {
        get { return instance.mainFireLeftPower; }
        set { instance.mainFireLeftPower = value; }
    }

    public static MainFireRightPower MainFireRightPower
    {
        get { return instance.mainFireRightPower; }
        set { instance.mainFireRightPower = value; }
    }

    public static AlterFireLeftPower AlterFireLeftPower
    {
        get { return instance.alterFireLeftPower; }
        set { instance.alterFireLeftPower = value; }
    }

    public static AlterFireRightPower AlterFireRightPower
    {
        get { return instance.alterFireRightPower; }
        set { instance.alterFireRightPower = value; }
    }

    public static ChangeFireMode ChangeFireMode
    {
        get { return instance.changeFireMode; }
        set { instance.changeFireMode = value; }
    }

    public static SoulFire SoulFire
    {
        get { return instance.soulFire; }
        set { instance.soulFire = value; }
    }
    
    public static SecondSoulFire SecondSoulFire
    {
        get { return instance.secondSoulFire; }
        set { instance.secondSoulFire = value; }
    }

    public static CreateProjectileSignal CreateProjectileSignal
    {
        get { return instance.createProjectileSignal; }
        set { instance.createProjectileSignal = value; }
    }

    public static ImmuneDamageShipBuff ImmuneDamageShipBuff
    {
        get { return instance.immuneDamageShipBuff; }
        set { instance.immuneDamageShipBuff = value; }
    }
    
    public static CommunionAlterDebuffCommand communionAlterDebuffCommand
    {
        get { return instance._communionAlterDebuffCommand; }
        set { instance._communionAlterDebuffCommand = value; }
    }

    public static SpawnEnemySignal SpawnEnemySignal
    {
        get { return instance.spawnEnemySignal; }
    }

    public static CreateEnemySignal CreateEnemySignal
    {
        get { return instance.createEnemySignal; }
    }

    public static CreatePlayerShipSignal CreatePlayerShipSignal
    {
        get { return instance.createPlayerShipSignal; }
    }

    public static InitWinLoseManagerSignal InitWinLoseManagerSignal
    {
        get { return instance.initWinLoseManagerSignal; }
    }

    public static InitEnemyFormationSignal InitEnemyFormationSignal
    {
        get { return instance.initEnemyFormationSignal; }
    }

    public static Signal EndCombatStartSignal
    {
        get { return instance.endCombatStartSignal; }
    }

    /// <summary>
    /// Runs before Start, so the instance and the command bindings exist before the start signal is
    /// dispatched.
    /// </summary>
    private void Awake()
    {
        instance = this;
        manager = GetComponent<CombatManager>();
        tutorialManager = GetComponent<TutorialManager>();
        
        // Both modal slots in Common.manager are given the same horizontal panel.
        Common.manager.verticalModalPanelView = manager.horizontalModal;
        Common.manager.horizontalModalPanelView = manager.horizontalModal;
        Common.TutorialManager = tutorialManager;

        Common.manager.AchievementsDescriptionView = manager.achievementsDescriptionView;

        // Each command is created once and bound by method group, so the same instance handles
        // every dispatch of its signal.
        appStartSignal.AddListener(new CombatStartCommand().Execute);
        
        
        pauseSignal.AddListener(new PauseCommand().Execute);
        createProjectileSignal.AddListener(new CreateProjectileCommand().Execute);

        leftControlKeySignal.AddListener(new LeftControlKeyCommand().Execute);
        tripleSpeedSignal.AddListener(new TripleSpeedCommand().Execute);

        // Spawn, player-ship, win/lose and formation-init signals go through AddInQueue instead of
        // running at dispatch time.
        spawnEnemySignal.AddListener(new SpawnEnemyCommand().AddInQueue);
        createEnemySignal.AddListener(new CreateEnemyCommand().Execute);
        createPlayerShipSignal.AddListener(new CreatePlayerShipCommand().AddInQueue);
        initWinLoseManagerSignal.AddListener(new InitWinLoseCommand().AddInQueue);
        initEnemyFormationSignal.AddListener(new InitEnemyFormationCommand().AddInQueue);
    }

    private void Start()
    {
        // Set again here, so Common holds this combat's tutorial manager when the start command
        // runs, even if it changed after Awake.
        Common.TutorialManager = tutorialManager;
        appStartSignal.Dispatch();
    }
}
