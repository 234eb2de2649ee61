/*
 * Runs a drone weapon whose shots weave downward, drain the player's energy and stack a
 * speed-reducing debuff. Register caches the player ship's Throne and Energy on the view. When the
 * view has no stack list yet, Register also builds the list, the speed multiplier and the debuff
 * effect, and subscribes to scene unloading. Unloading a Combat scene clears these again, so the
 * next Register rebuilds them. AddDebuff and RemoveDebuff treat stackCount as a queue: entries are
 * added at the end and taken from the front, and entries flagged as removed are skipped.
 */
using System.Collections;
using static Ships.HUDManager;
using System.Collections.Generic;
using UnityEngine;
using Weapons;
using static Ships.EffectManager;
using Thrones;
using Ships;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using RoleSystem;
using static Common;

public class BaseHierophantWeaponMediator : BaseWeaponMediator
{
    protected HierophantWeaponView hierophantWeaponView;

    public virtual void registerWeapon()
    {
        base.registerWeapon(hierophantWeaponView);
    }

    protected override void Register()
    {
        base.Register();

        hierophantWeaponView._settings = view._settings as Settings.DroneSettings.ArchonSettings;

        var playerShip = Object.FindObjectOfType<Ship>();
        if (playerShip)
        {
            hierophantWeaponView.ship = playerShip;
            hierophantWeaponView.throne = playerShip.GetComponent<Throne>();
            hierophantWeaponView.energy = playerShip.GetComponent<Ships.Energy>();
        }

        hierophantWeaponView.debuffClass = new Debuff(this.AddDebuff, this.RemoveDebuff, BuffsAndDebuffsComponents.ArchonCounter);

        if (hierophantWeaponView.stackCount == null)
        {
            hierophantWeaponView.stackCount = new List<HierophantWeaponView.DebuffedStat>();
            // The multiplier is one minus the decrease, so a speedDebuffDecreaser of 0.2 scales
            // speed by 0.8 for each stack.
            hierophantWeaponView.changer = new SimpleStatMultilier(1.0f - hierophantWeaponView._settings.speedDebuffDecreaser);
            hierophantWeaponView.debuff = Combat.Manager._settings.effectManager.manager.GetEffectByName("ArchonDebuff", EffectHolder.Player);

            SceneManager.sceneUnloaded += this.UnloadScene;
        }
    }

    public override void AdditionalAction(GameObject ship)
    {
        // The count includes entries already flagged as removed but not yet dropped, which is the
        // same test AddDebuff uses.
        var isMaxStack = hierophantWeaponView.stackCount.Count >= hierophantWeaponView._settings.maxStackCount;

        ship.GetComponent<Ship>().AddDebuff.Fire(hierophantWeaponView.debuffClass, isMaxStack, hierophantWeaponView._settings.debuffTime);
    }

    private void AddDebuff(Ship ship)
    {
        if (hierophantWeaponView.stackCount.Count >= hierophantWeaponView._settings.maxStackCount)
        {
            // At the cap, the oldest live stack is refreshed instead of a new one being added. Its
            // speed modifier is swapped for a new entry that reuses the same effect, and the old
            // entry is flagged so RemoveDebuff skips it.
            var oldStat = hierophantWeaponView.stackCount.Find((HierophantWeaponView.DebuffedStat ds) => ds.isRemoved == false);
            var newStat = new HierophantWeaponView.DebuffedStat(oldStat.effect);

            hierophantWeaponView.throne.RemoveSpeedModifier(oldStat.changer);

            oldStat.SetRemoved();

            hierophantWeaponView.stackCount.Add(newStat);
            hierophantWeaponView.throne.AddSpeedModifier(newStat.changer);

            return;
        }

        // Below the cap, each stack gets its own permanent effect and its own speed modifier.
        var stat = new HierophantWeaponView.DebuffedStat(new PermanentEffect(hierophantWeaponView.debuff));

        stat.effect.StartEffect(ship.transform.position, ship.transform);

        hierophantWeaponView.throne.AddSpeedModifier(stat.changer);
        hierophantWeaponView.stackCount.Add(stat);
    }

    private void RemoveDebuff(Ship ship)
    {
        if (hierophantWeaponView.stackCount.Count == 0)
        {
            return;
        }

        // Leading entries flagged as removed were already replaced, so they are dropped without
        // touching the throne.
        while (hierophantWeaponView.stackCount[0].isRemoved)
        {
            hierophantWeaponView.stackCount.RemoveAt(0);
        }

        var stat = hierophantWeaponView.stackCount[0];
        var throne = ship.GetComponent<Throne>();

        // Only a live entry's modifier and effect are undone, but the front entry is removed
        // either way. For example, with stacks A then B, the first removal undoes A.
        if (stat.isRemoved == false && throne)
        {
            throne.RemoveSpeedModifier(stat.changer);
            stat.effect.StopEffect(false);
        }

        hierophantWeaponView.stackCount.RemoveAt(0);
    }

    public override EnemyProjectile Shoot(float damageModifier)
    {
        var vo = new PoolObjectVO(hierophantWeaponView._settings.projectile.gameObject, transform.position, transform.rotation);

        ReuseObjectInPoolSignal.Dispatch(vo);

        var projectile = vo.newGameObject.GetComponent<EnemyProjectile>();

        NewSetColorCommand.SetColorHSV(EnemyColor.purple, projectile.transform.GetChild(0).GetChild(0), 0.5f);

        projectile.transform.SetParent(hierophantWeaponView.projectileParent);
        projectile.damage = hierophantWeaponView.baseDamage * damageModifier;
        // The weaving runs as a coroutine on the projectile itself, so it stops when that
        // projectile's object is disabled.
        projectile.StartCoroutine(VelocityChanger(projectile.transform));
        // BurnEnergy is attached to the projectile's action callback.
        projectile.action += this.BurnEnergy;

        return projectile;
    }

    private IEnumerator VelocityChanger(Transform bullet)
    {
        float yPath = 0.0f;
        float lastXpos = 0.0f;

        while (true)
        {
            // Each physics step moves the bullet down by the distance covered in that step.
            // Sideways it follows a sine of the total distance, with sinScope.x as the amplitude
            // and sinScope.y as the distance of one full wave.
            var speedVariable = hierophantWeaponView._settings.projectileSpeed * UnityEngine.Time.fixedDeltaTime;
            var xVariable = UnityEngine.Mathf.Sin((speedVariable + yPath) * 2.0f * UnityEngine.Mathf.PI / (hierophantWeaponView._settings.sinScope.y)) * hierophantWeaponView._settings.sinScope.x;

            // Only the change in the sine is applied sideways in the bullet's local space, so the
            // total sideways offset equals the current sine value. With sinScope (1, 4), the
            // offset is 1 after 1 unit down and back to 0 after 2 units.
            bullet.Translate(UnityEngine.Vector3.down * speedVariable + UnityEngine.Vector3.left * (xVariable - lastXpos));

            lastXpos = xVariable;
            yPath += speedVariable;

            yield return new UnityEngine.WaitForFixedUpdate();
        }
    }

    private void BurnEnergy(GameObject ship)
    {
        // The drain scales with the Damage stat from the firing ship's role system.
        hierophantWeaponView.energy.Decrease(hierophantWeaponView._settings.energyDamage * hierophantWeaponView.baseShip.roleSystem.GetStat(RoleSystemInstance.CalculatedStats.Damage));
    }

    private void UnloadScene(UnityEngine.SceneManagement.Scene agr1)
    {
        if (agr1.name.Contains("Combat"))
        {
            // Clearing these makes the next Register rebuild them, because it only initialises
            // when stackCount is null.
            hierophantWeaponView.changer = null;
            hierophantWeaponView.stackCount = null;
            hierophantWeaponView.debuff = null;

            SceneManager.sceneUnloaded -= UnloadScene;
        }
    }

    protected override IEnumerator Fire()
    {
        if (hierophantWeaponView.Anim)
        {
            yield return hierophantWeaponView.StartCoroutine(this.FireAnimation(0.4f));
        }

        hierophantWeaponView.StartCoroutine(base.Fire());
    }
}
