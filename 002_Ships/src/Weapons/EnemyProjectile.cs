/*
 * Enemy bullets and the enemy weapon views that fire them. EnemyProjectile is a pooled object:
 * OnObjectReuse resets its per-shot state, OnTriggerEnter2D uses the other collider's layer name
 * to decide whether the shot hit something, and CollisionProjectile plays the hit effect,
 * recolored if asked, before removing the object through Destroy. Weapon is the shared base of the
 * views. SetUp stores the drone settings and sound array, then announces itself through
 * SetupSignal, and buff changes are also passed on as signals for listeners to handle. The
 * concrete views mostly add fields and state whether they act as an additional action.
 */
using static Combat;
using Ships;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Weapons
{
    /// <summary>
    /// OnHSVColor sets the color fields that CollisionProjectile reads. isHSVColor is cleared on
    /// each reuse, so coloring must be requested again after OnObjectReuse for every shot.
    /// </summary>
    public class EnemyProjectile : PoolObject, IProjectile
    {
        protected int _hueShiftColor;
        protected int _satColor;
        protected bool _useCurrentProjectileColor;
        protected int _valueColor;
        public Action<GameObject> action;
        public float damage;
        public string effectPrefabKey;
        protected EnemyColor hitColor;
        public bool ignoreArmor;
        protected bool isHSVColor;
        [SerializeField] protected List<TrailRenderer> particles;
        [HideInInspector] public GameObject shooter;
        [HideInInspector] public EnemyColor shooterColor;
        public Action whenHit = () => { };

        public virtual void OnTriggerEnter2D(Collider2D collision)
        {
            // Layer names are matched by substring, so any layer whose name contains Border ends
            // the shot without invoking whenHit; the hit effect still plays.
            if (LayerMask.LayerToName(collision.gameObject.layer).Contains("Border"))
            {
                CollisionProjectile();
            }
            else if (!LayerMask.LayerToName(collision.gameObject.layer).Contains("PlayerProjectile") &&
                !LayerMask.LayerToName(collision.gameObject.layer).Contains("DustCloud"))
            {
                // Anything other than player projectiles and dust clouds counts as a hit: whenHit
                // runs first, then the effect plays and the object is removed. Contact with those
                // two layers is ignored and the shot flies on.
                whenHit();
                CollisionProjectile();
            }
        }

        public void CollisionProjectile()
        {
            // Looks the effect up by effectPrefabKey among the enemy effects and starts it at the
            // projectile's current position.
            var effect = new Effect(Combat.Manager._settings.effectManager.manager.GetEffectByName(effectPrefabKey, EffectManager.EffectHolder.Enemy));
            var effectTransform = effect.StartEffect(transform.position, 0, null);
            if (isHSVColor)
            {
                // GetComponentsInChildren also returns the root transform, so the whole effect
                // hierarchy, root included, gets the stored hue shift, saturation and value.
                foreach (var childTransform in effectTransform.transform.GetComponentsInChildren<Transform>())
                {
                    NewSetColorCommand.SetColorHSV(childTransform, _hueShiftColor, _satColor, _valueColor);
                }
            }
            // Inside this class the call binds to the Destroy(GameObject) override below rather
            // than Object.Destroy, so whenHit is reset along with the base removal.
            Destroy(gameObject);
        }

        public override void OnObjectReuse()
        {
            base.OnObjectReuse();
            // Clears any collision callback left from the previous use of this pooled object.
            action = (ship) => { };
            // Re-enables the collider when the object has one, so a reused projectile can trigger
            // again.
            if (GetComponent<Collider2D>() != null)
            {
                GetComponent<Collider2D>().enabled = true;
            }
            StartCoroutine(SetTrileMaterial());
            isHSVColor = false;
        }

        /// <summary>
        /// Empties the materials of every trail for half a second after reuse, then restores the
        /// saved arrays. Materials are saved in a dictionary keyed by list index, so the second
        /// loop gets back each trail's own set. Null entries are skipped in both loops, and an
        /// empty particles list ends the coroutine at once.
        /// </summary>
        protected IEnumerator SetTrileMaterial()
        {
            if (particles.Count > 0)
            {
                var materialTrile = new Dictionary<int, List<Material>>();
                for (var i = 0; i < particles.Count; i++)
                {
                    if (particles[i] != null)
                    {
                        materialTrile.Add(i, new List<Material>(particles[i].materials));
                        particles[i].materials = new Material[0];
                    }
                }
                yield return new WaitForSeconds(0.5f);
                for (var i = 0; i < particles.Count; i++)
                {
                    if (particles[i] != null)
                    {
                        particles[i].materials = materialTrile[i].ToArray();
                    }
                }
            }
        }

        /// <summary>
        /// Turns recoloring on for the next collision with an explicit hue shift, saturation and
        /// value; saturation and value default to 1.
        /// </summary>
        public void OnHSVColor(int hueShift, int sat = 1, int value = 1)
        {
            isHSVColor = true;
            _hueShiftColor = hueShift;
            _satColor = sat;
            _valueColor = value;
        }

        /// <summary>
        /// Turns recoloring on and records the enemy color and _useCurrentProjectileColor. The hue,
        /// saturation and value fields keep whatever they last held, and CollisionProjectile uses
        /// those.
        /// </summary>
        public void OnHSVColor(EnemyColor enemyColor)
        {
            isHSVColor = true;
            _useCurrentProjectileColor = true;
            hitColor = enemyColor;
        }

        /// <summary>
        /// Each destroy path replaces whenHit with a no-op, so a pooled instance does not carry the
        /// previous hit callback into its next use.
        /// </summary>
        public override void Destroy()
        {
            base.Destroy();
            whenHit = () => { };
        }

        public override void Destroy(GameObject obj)
        {
            base.Destroy(obj);
            whenHit = () => { };
        }

        /// <summary>
        /// Resets whenHit only after the base delayed destroy has finished.
        /// </summary>
        protected override IEnumerator DestroyAfterTime(GameObject obj, float time)
        {
            yield return base.DestroyAfterTime(obj, time);
            whenHit = () => { };
        }
    }

    public class FlameProjectile : Projectile
    {
    }

    public class FoolWeaponView : Weapon
    {
        public Settings.DroneSettings.SuccubusSettings _settings;
        public GameObject debuffEffect;
        public override bool isAdditionalAction => true;
    }

    public class HierophantWeaponView : Weapon
    {
        /// <summary>
        /// Holds the effect shown for one debuff stack. isRemoved starts false and turns true only
        /// through SetRemoved.
        /// </summary>
        public class DebuffedStat
        {
            public DebuffedStat(Effect effect)
            {
                this.effect = effect;
            }

            /// <summary>
            /// Returns the changer of the HierophantWeaponView that last ran Awake, not one tied to
            /// this stack, so every stack shares it.
            /// </summary>
            public RoleSystem.IStatChanger changer
            {
                get { return Changer; }
            }

            public bool isRemoved { get; private set; }

            public Effect effect { get; private set; }

            public void SetRemoved()
            {
                isRemoved = true;
            }
        }

        /// <summary>
        /// Set in Awake. With several views in a scene, it points to the most recently awakened
        /// one.
        /// </summary>
        private static HierophantWeaponView instance;
        public Settings.DroneSettings.ArchonSettings _settings;
        public RoleSystem.IStatChanger changer;
        public GameObject debuff;
        public Debuff debuffClass;
        public Energy energy;
        public Ship ship;
        public List<DebuffedStat> stackCount;
        public Thrones.Throne throne;

        /// <summary>
        /// Reads through instance, so it throws if no HierophantWeaponView has run Awake yet.
        /// </summary>
        private static RoleSystem.IStatChanger Changer
        {
            get { return instance.changer; }
        }


        public override bool isAdditionalAction
        {
            get { return true; }
        }

        protected void Awake()
        {
            instance = this;
        }
    }

    public class KnaveWeaponView : Weapon
    {
        public override bool isAdditionalAction => true;
    }

    [RequireComponent(typeof(HighPriestessWeaponMediator))]
    public class HighPriestessWeaponView : Weapon
    {
        private Ships.HealthPoint _hp;
        public Settings.DroneSettings.GargoyleSettings _settings;
        public SpriteRenderer crystalRend;
        public LayerMask enemyMask;
        public Dictionary<Ships.HealthPoint, PSSpriteRenderer> healedEffects;
        public List<Ships.HealthPoint> healedThisFrame;
        public GameObject healEffect;
        public AudioSource healSFX;
        public bool isCoroutineStarted;
        public bool isMethodChanged;
        public LayerMask projectilesMask;
        public Coroutine resetCoroutine;
        public GameObject immuneEffect;
        public bool isEnabled =  true;
        /// <summary>
        /// The entries carry the (Clone) suffix Unity appends to instantiated objects, so they
        /// match the names of instantiated copies.
        /// </summary>
        public string[] NotAllowToEplode = new string[]
        {
            "Cloud(Clone)",
            "ApparitionAlter(Clone)"
        };

        /// <summary>
        /// Fetches the HealthPoint on this object on first use and caches it. If none is found, the
        /// field stays null and the lookup repeats on the next access.
        /// </summary>
        public Ships.HealthPoint hp
        {
            get
            {
                if (_hp == null)
                {
                    _hp = GetComponent<Ships.HealthPoint>();
                }

                return _hp;
            }
        }

        public override bool isAdditionalAction
        {
            get { return true; }
        }
    }

    public class MagicianWeaponView : Weapon
    {
        public Settings.DroneSettings.ArcWeaponSettings _settings;
        public float currentAngle;

        public override bool isAdditionalAction => false;
    }

    public class MoonWeaponView : Weapon
    {
        public Settings.DroneSettings.WitchSettings _settings;
        [Space] public float bombLivingTime;

        public float newY;
        public override bool isAdditionalAction => false;
    }

    public class StrengthWeaponView : KnaveWeaponView
    {
        public List<GameObject> enemies;
        public LayerMask playerProjectilesMask;
    }

    public class DeathWeaponView : Weapon
    {
        public Settings.DroneSettings.BeholderSettings _settings;
        public ParticleSystem beholderCast;
        public List<Func<float>> buffDamage;
        public Effect currentEffect;
        public Debuff debuff;
        public GameObject debuffEffect;
        public float debuffTime;
        public bool isInitialized;
        public Action onDestroy;
        public Ship ship;
        public float takeDamage;
        public override bool isAdditionalAction => true;
        public Signal InitSignal = new Signal();

        /// <summary>
        /// Init only raises InitSignal and leaves isInitialized as it is.
        /// </summary>
        public void Init()
        {
            InitSignal.Dispatch();
        }
    }

    public class TowerWeaponView : Weapon
    {
        public Settings.DroneSettings.EfreetSettings _settings;
        public GameObject efreetTeleport;
        public EnemyFormationView formation;
        public LayerMask playerMask;
        public float teleportedYPos;
        public override bool isAdditionalAction => false;
    }

    public class WheelOfFortuneWeaponView : Weapon
    {
        public LayerMask _enemyMask;
        public GameObject _returnedDamageEffect;
        public Settings.DroneSettings.GremlinSettings _settings;
        public List<GameObject> buffedEnemies;
        public EnemyFormationView formation;
        public ParticleSystem gremlinBuffSplash;
        /// <summary>
        /// Falls back to the Enemy layer only when no mask was set, and the assignment inside the
        /// conditional caches it. If no layer named Enemy exists, GetMask returns 0 and the lookup
        /// runs on every access.
        /// </summary>
        public LayerMask enemyMask => _enemyMask == 0 ? _enemyMask = LayerMask.GetMask("Enemy") : _enemyMask;

        public override bool isAdditionalAction => true;
    }

    /// <summary>
    /// Base for the enemy weapon views. Setup, firing and buff changes are raised as signals for
    /// listeners, and setup turns true only at the end of SetUp.
    /// </summary>
    public abstract class Weapon : MonoBehaviour
    {
        private static LayerMask _mask;
        public Transform _projectileParent;
        public Settings.DroneSettings.Drone _settings;
        [SerializeField] private Animator anim;
        public float baseDamage;
        public Ships.Enemy baseShip;

        public Signal<EnemyBuffEffect> AddBuffSignal = new Signal<EnemyBuffEffect>();

        public Dictionary<EnemyBuffEffect, int> buffCount = new Dictionary<EnemyBuffEffect, int>();
        public Signal FireSignal = new Signal();
        public float offset;

        public float percentAdditionalDamage;


        public Signal<EnemyBuffEffect> RemoveBuffSignal = new Signal<EnemyBuffEffect>();
        public RoleSystem.RoleSystemInstance roleSystem;
        public Signal SetupSignal = new Signal();
        public bool setup;
        public SFXManager.ProjectilesSFX sfxArray;
        public SFXManager sfxManager;
        public Transform shootPosition;

        private float timeFromLastShoot;
        public bool isReloadWeap;

        /// <summary>
        /// The cache is static, so the Enemy mask found by the first view is shared by every
        /// Weapon. A zero mask triggers a fresh lookup.
        /// </summary>
        public LayerMask mask => _mask == 0 ? _mask = LayerMask.GetMask("Enemy") : _mask;

        /// <summary>
        /// Uses the scene object named EnemyProjectiles, creating it if none exists, and caches it.
        /// A destroyed parent tests false and is looked up again.
        /// </summary>
        public Transform projectileParent
        {
            get
            {
                if (!_projectileParent)
                {
                    var parent = GameObject.Find("EnemyProjectiles");
                    if (parent)
                    {
                        _projectileParent = parent.transform;
                    }
                    else
                    {
                        _projectileParent = new GameObject("EnemyProjectiles").transform;
                    }
                }

                return _projectileParent;
            }
        }

        /// <summary>
        /// Uses the serialized Animator if one is assigned, otherwise fetches and caches the one on
        /// this object.
        /// </summary>
        public Animator Anim => anim == null ? anim = GetComponent<Animator>() : anim;

        public abstract bool isAdditionalAction { get; }

        /// <summary>
        /// Order matters here: settings and the sound manager are stored first, SetupSignal
        /// listeners run next, and setup becomes true only after they return, so listeners still
        /// see it as false.
        /// </summary>
        public void SetUp(Settings.DroneSettings.Drone settings, SFXManager manager)
        {
            _settings = settings;
            // Keeps the text before the first '(', e.g. Imp(Clone) gives Imp, so it can match an
            // entry name in enemiesProjSFX. A name without '(' is used whole.
            var name = gameObject.name.Split('(')[0];
            sfxManager = manager;
            // When no entry matches, sfxArray keeps its previous value.
            var sfx = Array.Find(manager.enemiesProjSFX, arr => arr.name == name);
            if (sfx != null)
            {
                sfxArray = sfx.sfx;
            }

            SetupSignal.Dispatch();
            setup = true;
        }
        
        /// <summary>
        /// Buff changes are not applied here. They are forwarded to whatever listens on
        /// AddBuffSignal or RemoveBuffSignal.
        /// </summary>
        public void AddDamageBuff(EnemyBuffEffect nameBuff)
        {
            AddBuffSignal.Dispatch(nameBuff);
        }

        public void RemoveDamageBuff(EnemyBuffEffect nameBuff)
        {
            RemoveBuffSignal.Dispatch(nameBuff);
        }
    }
}
