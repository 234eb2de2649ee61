/*
 * Runs an enemy weapon that keeps at most one projectile alive and lets hits stack an armor debuff
 * on the player's ship. Each shot takes a pooled projectile, gives it a random direction, and
 * moves it to a random height in the lowest 40 percent of the screen. Fire only shoots again once
 * the current projectile is gone or inactive. Register fills the settings, the stack list and the
 * changer, then a coroutine waits for the player ship's Armor stat. Debuff and RemoveDebuff add
 * changers to that stat and take them off again. The stack list and changer are reset when a scene
 * whose name contains "Combat" unloads.
 */
using static Settings.DroneSettings;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.Events;
using UnityEngine.SceneManagement;
using RoleSystem;
using Ships;
using static Ships.HUDManager;
using Weapons;

public class BaseStarWeaponMediator : BaseWeaponMediator
{
    /// <summary>
    /// Typed view, set before base registration because Register and every override here read it.
    /// </summary>
    protected StarWeaponView starWeaponView;

    /// <summary>
    /// Stores the typed view first, since base registration can lead to Register, which
    /// dereferences starWeaponView.
    /// </summary>
    public virtual void registerWeapon(StarWeaponView view)
    {
        this.starWeaponView = view;
        base.registerWeapon(view);
    }

    protected override void Register()
    {
        base.Register();
        // The star-specific fields used below (stack limit, debuff time, damage cooldown) come
        // from this StarSettings cast.
        starWeaponView._settings = this.view._settings as StarSettings;
        // The list and the scene-unload subscription are set up together, so UnloadScene can null
        // the list and unsubscribe in one step, and the next Register repeats both.
        if (starWeaponView.stackCount == null)
        {
            Debug.Log("Set stackCount on StarWeapon = 0");
            starWeaponView.stackCount = new List<StarWeaponView.DebuffedStat>();
            SceneManager.sceneUnloaded += UnloadScene;
        }

        if (starWeaponView.changer == null)
        {
            starWeaponView.changer = new StatChanger(starWeaponView._settings.armorDecreasingInDebuff, false, 1);
        }

        // Runs on Combat.mono rather than on this object, so the search for the player's ship is
        // not tied to this enemy's lifetime.
        Combat.mono.StartCoroutine(IRegister());
        // Paired with the RemoveListener in OnRemove.
        starWeaponView.baseShip.DestroySignal.AddListener(Destroy);
    }

    /// <summary>
    /// doing connection with armor.
    /// </summary>
    private IEnumerator IRegister()
    {
        // Polls once per frame until a Ship exists. It then waits until the Armor stat is present.
        // Until stat is set, Debuff does nothing and RemoveDebuff skips taking changers off.
        Ship ship = null;
        while (ship == null)
        {
            yield return new WaitForEndOfFrame();
            ship = FindObjectOfType<Ship>();
        }

        yield return new WaitWhile(() => !ship.GetComponent<RoleSystemInstance>().ShipStats.ContainsKey(RoleSystemInstance.CalculatedStats.Armor.ToString()));

        starWeaponView.stat = ship.GetComponent<RoleSystemInstance>().ShipStats[RoleSystemInstance.CalculatedStats.Armor.ToString()];
    }

    public override void OnRemove()
    {
        base.OnRemove();
        starWeaponView.baseShip.DestroySignal.RemoveListener(Destroy);
    }

    /// <summary>
    /// The base Fire attaches this to a projectile's action only when the enemy may use special
    /// fire. isMax is computed before the new stack is added.
    /// </summary>
    public override void AdditionalAction(GameObject ship)
    {
        Ship shipSc = ship.GetComponent<Ship>();
        bool isMax = starWeaponView.stackCount.Count >= starWeaponView._settings.MaxStackCount;
        shipSc.AddDebuff.Fire(new Debuff(Debuff, RemoveDebuff, BuffsAndDebuffsComponents.StarCounter), isMax, starWeaponView._settings.debuffTime);
    }

    public override EnemyProjectile Shoot(float damageModifier)
    {
        #region red
        // Integer range 1..40, scaled to 0.01..0.40. Example: bottom y -5, top y 5, deviation 0.2
        // gives offset -5 + 10 * 0.2 = -3.
        float deviation = Random.Range(1, 41);
        deviation *= 0.01f;

        float offset = GameManager.instance.bottomLeft.y + (GameManager.instance.topLeft.y - GameManager.instance.bottomLeft.y) * deviation;

        // Whole degrees 0..359; with GetVelocityVector, 0 means straight down and 90 means to the
        // right.
        int r = Random.Range(0, 360);

        PoolObjectVO se = new PoolObjectVO(starWeaponView._settings.projectile.gameObject, base.transform.position, base.transform.rotation, null, 1);
        Common.ReuseObjectInPoolSignal.Dispatch(se);
        StarProjectileView s = se.newGameObject.GetComponent<StarProjectileView>();

        s.GetComponent<Rigidbody2D>().velocity = GetVelocityVector(r, starWeaponView._settings.projectileSpeed);//вектор для проекта.

        s.transform.SetParent(starWeaponView.projectileParent);

        s.cooldown = starWeaponView._settings.cooldownStarDamage;

        // When the projectile is destroyed, this mediator's Destroy runs, which also clears
        // buffCount.
        s.DestroySignal.AddListener(Destroy);

        // Kept so Fire can block a second shot and OnAddBuff/OnRemoveBuff can update this
        // projectile's damage.
        starWeaponView.bullet = s;

        s.damage = starWeaponView.baseDamage * damageModifier;

        // Only y is moved; x stays at the weapon's position.
        Vector3 pos = s.transform.position;
        pos.y = offset;
        s.transform.position = pos;

        // GetComponentsInChildren also returns the projectile's own transform, so the root is
        // colored too.
        Transform[] transAr = s.transform.GetComponentsInChildren<Transform>();
        for(int i=0;i< transAr.Length; i++)
        {
            NewSetColorCommand.SetColorHSV(EnemyColor.blue, transAr[i]);
        }

        #endregion

        return s;
    }

    /// <summary>
    /// Выставляем все перменение устойчивости (остальные картинки.)
    /// </summary>
    public void Debuff(Ship ship)
    {
        if (starWeaponView.stat == null)
        {
            return;
        }

        StarWeaponView.DebuffedStat added = new StarWeaponView.DebuffedStat();
        // At the cap, the oldest active changer is taken off but its entry stays in the list.
        // Later RemoveDebuff pops then line up with expiring debuffs. Example: MaxStackCount 3 and
        // four hits leave four entries, three of them active.
        if (starWeaponView.stackCount.Count >= starWeaponView._settings.MaxStackCount)//выше или равно
        {
            //удаляем первый неудаленный.
            StarWeaponView.DebuffedStat removed = starWeaponView.stackCount.Find(ds => !ds.isRemoved);
            starWeaponView.stat.RemoveChanger(removed.changer);
            removed.SetRemoved();

            starWeaponView.stackCount.Add(added);
            starWeaponView.stat.AddChanger(added.changer);
            return;
        }

        starWeaponView.stat.AddChanger(added.changer);
        starWeaponView.stackCount.Add(added);
    }

    private void RemoveDebuff(Ship ship)
    {
        // Always pops the front entry, which matches the expiring debuff only when debuffs end in
        // the order they were added. Entries already evicted by Debuff have no changer to take
        // off.
        StarWeaponView.DebuffedStat first = starWeaponView.stackCount[0];
        if (!first.isRemoved && starWeaponView.stat != null)
        {
            starWeaponView.stat.RemoveChanger(first.changer);
        }

        starWeaponView.stackCount.RemoveAt(0);
    }

    private void UnloadScene(Scene agr1)
    {
        // Other unloaded scenes leave the list, changer and subscription as they are.
        if (agr1.name.Contains("Combat"))//Не только на вторую арену.
        {
            starWeaponView.changer = null;
            starWeaponView.stackCount = null;
            SceneManager.sceneUnloaded -= UnloadScene;
        }
    }

    /// <summary>
    /// Does not call the base version; it counts the same way and also reprices the live projectile
    /// from the current Damage stat.
    /// </summary>
    protected override void OnAddBuff(EnemyBuffEffect nameBuff)
    {
        if (!starWeaponView.buffCount.ContainsKey(nameBuff))
        {
            starWeaponView.buffCount.Add(nameBuff, 0);
        }

        starWeaponView.buffCount[nameBuff]++;

        if (starWeaponView.bullet != null)
        {
            starWeaponView.bullet.damage = starWeaponView.baseDamage * starWeaponView.roleSystem.GetStat(RoleSystemInstance.CalculatedStats.Damage);
        }
    }

    protected override void OnRemoveBuff(EnemyBuffEffect nameBuff)
    {
        if (!starWeaponView.buffCount.ContainsKey(nameBuff))
        {
            starWeaponView.buffCount.Add(nameBuff, 0);
        }

        // A removal without a matching add leaves the count at -1.
        starWeaponView.buffCount[nameBuff]--;

        if (starWeaponView.bullet != null)
        {
            starWeaponView.bullet.damage = starWeaponView.baseDamage * starWeaponView.roleSystem.GetStat(RoleSystemInstance.CalculatedStats.Damage);
        }
    }

    protected override IEnumerator Fire()
    {
        // A projectile that is still live and active means this cycle shoots nothing.
        if (starWeaponView.bullet == null || !starWeaponView.bullet.gameObject.activeSelf)
        {
            if (starWeaponView.Anim)
            {
                yield return starWeaponView.StartCoroutine(FireAnimation(0.4f));
            }

            starWeaponView.StartCoroutine(base.Fire());
        }

        yield return null;
    }

    /// <summary>
    /// The listener is removed before bullet.Destroy(), so the projectile's destroy signal cannot
    /// call this method again.
    /// </summary>
    protected override void Destroy()
    {
        base.Destroy();

        if (starWeaponView.bullet != null)
        {
            starWeaponView.bullet.DestroySignal.RemoveListener(Destroy);
            starWeaponView.bullet.Destroy();
            starWeaponView.bullet = null;
        }
    }
}
