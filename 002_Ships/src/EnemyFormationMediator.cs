/*
 * Binds an enemy formation view and keeps its shared state. EnemyFormationMediator's Awake fetches
 * the view and calls RegisterFormation. EnemyFormationView holds wave and drone settings, the
 * enemy lists, blast parameters and a color cache. Most of its methods just dispatch a signal
 * carrying their arguments, so the actual work happens in whatever listens to those signals. Its
 * TakeDamage overloads call the Enemy directly and then announce the hit.
 */
using System;
using System.Collections.Generic;
using Settings;
using UnityEngine;
using DG.Tweening;
using Ships;
using RoleSystem;

public class EnemyFormationMediator : BaseEnemyFormationMediator
{
    private void Awake()
    {
        // Done in Awake, so the view is bound before Start runs on objects loaded with it.
        view = GetComponent<EnemyFormationView>();
        RegisterFormation();
    }
}

[RequireComponent(typeof(EnemyFormationMediator))]
public class EnemyFormationView : MonoBehaviour
{
    public enum DamageUpcoming
    {
        Blast,
        Player
    }

    public IStatChanger defaultHealthChanger;
    public IStatChanger defaultDamageChanger;
    public IStatChanger defaultShootRateChanger;

    public EnemyMovement.ISpeedModifier defaultSpeedChanger;


    public Signal InitSignal = new Signal();
    public Signal<TakeDamageVO> TakeDamageSignal = new Signal<TakeDamageVO>();
    public Signal MinMaxColorSignal = new Signal();
    public Signal<GameObject, Action<Enemy>> ApplyActionSignal = new Signal<GameObject, Action<Enemy>>();
    public Signal<int, Action<Enemy>> ApplyActionToRandomEnemySignal = new Signal<int, Action<Enemy>>();
    public Signal<float, Action<Enemy>> ApplyToAllSignal = new Signal<float, Action<Enemy>>();

    /// <summary>
    /// NonSerialized, so its value comes only from code, never from the inspector.
    /// </summary>
    [NonSerialized]
    public WaveSettings waves;

    public EnemyColor _popularColor;

    [Space]
    public EnemyColor _rarestColor;

    public Action<Enemy> createEnemyAction;

    [Space]
    public WaveSettings combatWaveSettings;

    [Space]
    public WaveSettings combatTutorialWaveSettings;
    
    [Space]
    public DroneSettings combatDroneSettings;

    [Space]
    public DroneSettings combatTutorialDroneSettings;
    

    [NonSerialized]
    public DroneSettings droneSettings;
    
    public WaveSettings enemyTestWaveSettings;

    public DroneSettings equipTestDroneSettings;

    public DamageUpcoming currentUpcoming = DamageUpcoming.Player;

    public DamageUpcoming lastUpcoming = DamageUpcoming.Player;

    public List<Enemy> enemies = new List<Enemy>();

    public List<Enemy> enemiesToDestroy = new List<Enemy>();

    /// <summary>
    /// Starts true, so the first read of either color property requests a color refresh.
    /// </summary>
    public bool isDirty = true;

    public int achivementSeries;

    public bool coroutineForBlastStarted;

    public float maxEnemiesOnLevel;

    public float maxBlastDelay;

    [Space(30f)]
    public int enemiesCount;

    public float formationEdge;

    public float formationSpeed;

    public Vector2 enemiesOffset;

    public int thisFrameKilledByBlast;

    public float blastRadius;

    public System.Action<Enemy> exploseEnemy;
    
    public System.Action<GameObject, float> blastDamage;
    
    public LayerMask maskForBlast;
    
    public GameObject blastEffect;

    // Set damage by target
    public Func<Enemy, float> getBlastDamage;

    void Awake()
    {
        // A no-op default, so invoking it before anything else is assigned does not hit null.
        createEnemyAction = (en) => { };
    }

    public void Init()
    {
        InitSignal.Dispatch();
    }

    public int enemyCount
    {
        // Enemies still listed but queued for destruction are not counted; for example, 10 listed
        // with 3 queued gives 7.
        get { return enemies.Count - enemiesToDestroy.Count; }
    }

    public EnemyColor rarestColor
    {
        get
        {
            // Dispatches MinMaxColorSignal so listeners can refresh the cached colors; this getter
            // does not clear isDirty itself.
            if (isDirty)
                MinMaxColor();

            return _rarestColor;
        }
    }

    public EnemyColor popularColor
    {
        get
        {
            if (isDirty)
                MinMaxColor();

            return _popularColor;
        }
    }

    internal void ApplyActionToRandomEnemy(int v, Action<Enemy> addDebuff)
    {
        ApplyActionToRandomEnemySignal.Dispatch(v, addDebuff);
    }

    public void ApplyAction(GameObject enemy, Action<Enemy> action)
    {
        ApplyActionSignal.Dispatch(enemy, action);
    }

    /// <summary>
    /// Callers pass zero damage when they only want the action applied, as the freeze act does.
    /// </summary>
    public void ApplyToAll(float damage, Action<Enemy> action = null)
    {
        ApplyToAllSignal.Dispatch(damage, action);
    }

    public bool TakeDamage(GameObject attacker, GameObject enemy, float damage)
    {
        TakeDamageVO vo = new TakeDamageVO(attacker, enemy, damage,false, "");

        Enemy target = vo.taker.GetComponent<Enemy>();

        // Targets without an Enemy component are ignored and no signal is sent. The returned fire
        // flag is read from the VO after the enemy and the listeners have handled it.
        if (target)
        {
            target.TakeDamage(vo);
            TakeDamageSignal.Dispatch(vo);
        }
        return vo.fire;
    }

	public bool TakeDamage(TakeDamageVO vo)
	{
		Enemy target = vo.taker.GetComponent<Enemy>();

		if (target)
		{
			target.TakeDamage(vo);
			TakeDamageSignal.Dispatch(vo);
		}
        return vo.fire;
	}

	/// <summary>
	/// Unlike TakeDamage, this neither dispatches TakeDamageSignal nor returns the fire flag.
	/// </summary>
	public void TakeDamageWithoutArmor(GameObject attacker, GameObject enemy, float damage)
    {
        TakeDamageVO vo = new TakeDamageVO(attacker, enemy, damage, false, "");
        Enemy target = vo.taker.GetComponent<Enemy>();

        if (target)
        {
            target.TakeDamageWithoutArmor(vo);
        }
    }
    
    void MinMaxColor()
    {
        MinMaxColorSignal.Dispatch();
    }
}
