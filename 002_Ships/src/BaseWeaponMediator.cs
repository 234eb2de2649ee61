/*
 * Connects an enemy's Weapon view to its firing loop. Start calls OnRegister, where subclasses
 * assign their typed view and call registerWeapon. That hooks Register to the setup signal, or
 * runs it one real second later if the view is already set up. Register copies damage, hooks the
 * buff signals, caches the role system and Enemy, and starts Shooting. Shooting waits a randomized
 * interval via Countdown, then goes OnFire → Fire → Shoot. The Freeze animation flag follows
 * whether the Enemy may fire, kept in step by CheckFreeze each fixed tick.
 */
using System.Collections;
using RoleSystem;
using UnityEngine;
using Settings;
using static Settings.DroneSettings;
using Ships;
using Weapons;

public class BaseWeaponMediator : MonoBehaviour
{
    protected Weapon view;
    

    virtual protected void Start()
    {
        OnRegister();
    }

    public virtual void OnRegister() { }

    public virtual void registerWeapon(Weapon view)
    {
        this.view = view;

        view.SetupSignal.AddListener(Register);

        if (view.setup)
        {
            // Real-time wait, unaffected by Time.timeScale.
            this.StartCoroutine(WaitRegister());
        }

        Common.TickFixedUpdateSignal.AddListener(CheckFreeze);

        view.FireSignal.AddListener(OnFire);
    }

    virtual protected void OnDestroy()
    {
        OnRemove();
    }

    /// <summary>
    /// Undoes the three subscriptions made in registerWeapon.
    /// </summary>
    public virtual void OnRemove()
    {
        view.SetupSignal.RemoveListener(Register);

        Common.TickFixedUpdateSignal.RemoveListener(CheckFreeze);

        view.FireSignal.RemoveListener(OnFire);
    }

    virtual protected void OnReuse()
    {

    }




    protected IEnumerator WaitRegister()
    {
        yield return new WaitForSecondsRealtime(1);
        Register();
    }

    virtual protected void Register()
    {
        view.baseDamage = this.view._settings.baseDamage;

        view.AddBuffSignal.AddListener(OnAddBuff);
        view.RemoveBuffSignal.AddListener(OnRemoveBuff);

        if (view._settings.projectile)
        {
            view._settings.projectile.damage = view._settings.baseDamage;
        }

        view.roleSystem = GetComponent<RoleSystemInstance>();

        this.StartCoroutine(Shooting());

        view.baseShip = GetComponent<Enemy>();
        view.baseShip.DestroySignal.AddListener(Destroy);

        Collider2D col = GetComponent<Collider2D>();

        // Distance from the object's origin down to the collider's lower edge. Example: height 2
        // and offset.y 0.2 give 0.8; Shooting starts its clearance box there.
        view.offset = col.bounds.size.y / 2 - col.offset.y;

        // Starts frozen, then unfreezes after 0 to 2 seconds if the enemy may fire.
        view.StartCoroutine(FreezeAnimation(0));
    }

    /// <summary>
    /// The base version ignores the damage argument and only spawns and parents a pooled
    /// projectile.
    /// </summary>
    public virtual EnemyProjectile Shoot(float damage)
    {
        PoolObjectVO proj = new PoolObjectVO(view._settings.projectile.gameObject, transform.position, transform.rotation, null, 1);
        Common.ReuseObjectInPoolSignal.Dispatch(proj);
        GameObject go = proj.newGameObject;

        go.transform.SetParent(view.projectileParent);
        return go.GetComponent<EnemyProjectile>();
    }

    public virtual void AdditionalAction(GameObject ship)
    {

    }

    protected virtual void OnAddBuff(EnemyBuffEffect nameBuff)
    {
        if (!view.buffCount.ContainsKey(nameBuff))
        {
            view.buffCount.Add(nameBuff, 0);
        }

        view.buffCount[nameBuff]++;
    }

    protected virtual void OnRemoveBuff(EnemyBuffEffect nameBuff)
    {
        if (!view.buffCount.ContainsKey(nameBuff))
        {
            view.buffCount.Add(nameBuff, 0);
        }

        view.buffCount[nameBuff]--;
    }

    protected virtual IEnumerator Shooting()
    {
        // A third of the configured deviation is passed as the spread, e.g. deviation 0.9 gives
        // 0.3.
        float dev = view._settings.shootRateDeviation / 3f;

        yield return new WaitWhile(() => !view.roleSystem.ShipStats.ContainsKey(RoleSystemInstance.CalculatedStats.ShootRate.ToString()));

        while (true)
        {
            // Abs keeps the interval non-negative. Example: rate 2, sample 1.8, fixedDeltaTime
            // 0.02 gives a 1.82 s wait.
            float time = Mathf.Abs(NormalRandom.Range(view.roleSystem.GetStat(RoleSystemInstance.CalculatedStats.ShootRate), dev) + Time.fixedDeltaTime); //s

            yield return this.StartCoroutine(Countdown(time));

            bool can = true;

            // The box is 0.7 wide and 16 tall. It spans from 0.5 to 16.5 units below the
            // collider's lower edge. More than one hit on the mask skips this shot, but the loop
            // keeps running.
            if (view._settings.isNeedToCheckRaycast && Physics2D.BoxCastAll(transform.position + Vector3.down * view.offset + Vector3.down * 8.5f, new Vector2(0.7f, 16), 0, Vector2.zero, 0, view.mask).Length > 1)
            {
                can = false;
            }

            if (can)
            {
                if (view.sfxArray != null)
                {
                    view.sfxManager.PlaySound(view.sfxArray.GetMissleSound());
                }

                OnFire();
            }
        }
    }

    protected virtual void OnFire()
    {
        if (view.gameObject.activeSelf)
        {
            view.StartCoroutine(Fire());
        }
    }

    protected virtual IEnumerator Fire()
    {
        // The Damage stat is used as the multiplier for Shoot.
        EnemyProjectile proj = Shoot(view.roleSystem.GetStat(RoleSystemInstance.CalculatedStats.Damage));

        proj.shooter = gameObject;

        proj.shooterColor = view.baseShip.shipColor;

        if (view.sfxArray != null)
        {
            // The hit sound plays only if the projectile's bounds are inside the camera frustum
            // planes.
            proj.whenHit += () => { if (GeometryUtility.TestPlanesAABB(Common.manager.gameManager.frustumPanels, proj.GetComponent<Collider2D>().bounds)) { view.sfxManager.PlaySound(view.sfxArray.GetHitSound()); } };
        }

        if ((view.baseShip.CanFire() & Enemy.FireModes.CanSpecialFire) == Enemy.FireModes.CanSpecialFire)
        {
            proj.action += AdditionalAction;
        }

        yield return null;
    }

    /// <summary>
    /// True while a FreezeAnimation coroutine is running; CheckFreeze uses it to detect a stale
    /// Freeze flag.
    /// </summary>
    private bool startFreeze = true;

    /// <summary>
    /// Time counts down only on frames where simple fire is allowed, so a frozen enemy's timer
    /// pauses. isReloadWeap ends the wait at once and is cleared.
    /// </summary>
    protected virtual IEnumerator Countdown(float time)
    {
        while (time > 0)
        {
            yield return null;

            if ((view.baseShip.CanFire() & Enemy.FireModes.CanSimpleFire) == Enemy.FireModes.CanSimpleFire)
            {
                time -= Time.deltaTime;
                if (view.isReloadWeap)
                {
                    view.isReloadWeap = false;
                    time = 0.0f;
                }
            }
        }
    }

    /// <summary>
    /// Angle is measured from straight down. Example: 0 gives (0, -speed), and 90 degrees gives
    /// (speed, 0).
    /// </summary>
    public Vector3 GetVelocityVector(float angle, float speed, bool isDegrees = true)
    {
        if (isDegrees)
        {
            angle *= Mathf.PI / 180;
        }

        return new Vector3(Mathf.Sin(angle), -Mathf.Cos(angle)) * speed;
    }

    protected virtual void Destroy()
    {
        view.buffCount.Clear();
    }

    protected virtual IEnumerator FireAnimation(float time = 0.5f)
    {
        view.Anim.SetBool("Fire", true);
        yield return new WaitForSeconds(time);
        view.Anim.SetBool("Fire", false);
    }

    protected virtual IEnumerator FreezeAnimation(float time)
    {
        startFreeze = true;

        view.Anim.SetBool("Freeze", true);

        yield return new WaitForSeconds(time + Random.Range(0f, 2f));//Чтобы вреся захода булоочки была не на одной стадии

        // If firing is still blocked when the wait ends, Freeze stays set.
        if ((view.baseShip.CanFire() & Enemy.FireModes.CanSimpleFire) == Enemy.FireModes.CanSimpleFire)
        {
            view.Anim.SetBool("Freeze", false);
        }

        startFreeze = false;
    }

    protected virtual void CheckFreeze()
    {
        if (view.baseShip && view.gameObject.activeSelf)
        {
            if ((view.baseShip.CanFire() & Enemy.FireModes.CanSimpleFire) == Enemy.FireModes.CanSimpleFire)
            {
                // Restarts the unfreeze routine in two cases: Freeze is set with no routine
                // running, or a routine is marked running but Freeze is cleared.
                if ((view.Anim.GetBool("Freeze") && !startFreeze) || startFreeze && !view.Anim.GetBool("Freeze"))
                {
                    view.StartCoroutine(FreezeAnimation(0));
                }
            }
            else if (!view.Anim.GetBool("Freeze"))
            {
                view.Anim.SetBool("Freeze", true);
            }
        }
    }
}
