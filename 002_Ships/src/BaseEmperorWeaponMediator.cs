/*
 * Runs the Emperor weapon. Each shot marks up to two non-emperor enemies with a crystal of the
 * base ship's color and a buff effect, and the destroy-player signal starts a beam toward the
 * player ship. The beam lasts until stopShoot runs, which happens when the player dies or the base
 * ship is disabled. The damaged flag allows one beam at a time, and stopShoot clears itself after
 * use.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using Ships;

using Weapons;

public class BaseEmperorWeaponMediator : BaseWeaponMediator
{
    protected EmperorWeaponView emperorWeaponView;
    /// <summary>
    /// True while a beam is running; it blocks a second beam.
    /// </summary>
    private bool damaged;

    public List<Enemy> noEmperorEnemy;

    public virtual void registerWeapon()
    {
        base.registerWeapon(emperorWeaponView);
    }

    protected override void Register()
    {
        base.Register();
        // Loads buffEffect before any shot can use it, then reloads it on each new crystal.
        OnNewColor(emperorWeaponView.baseShip.shipColor);
        emperorWeaponView.baseShip.SetNewCrystalSignal.AddListener(OnNewColor);
        emperorWeaponView.DestroyPlayerShipSignal.AddListener(OnDestroyPlayerShip);
        emperorWeaponView.playerShip = GameObject.FindObjectOfType<Ship>();
        emperorWeaponView.beamEffect = Combat.Manager._settings.effectManager.manager.GetEffectByName(
            "EmperorBeam", EffectManager.EffectHolder.Enemy);
    }

    public override void OnRemove()
    {
        base.OnRemove();
        emperorWeaponView.baseShip.SetNewCrystalSignal.RemoveListener(OnNewColor);
        emperorWeaponView.DestroyPlayerShipSignal.RemoveListener(OnDestroyPlayerShip);
    }

    private void OnDestroyPlayerShip()
    {
        if (emperorWeaponView.playerShip == null)
        {
            emperorWeaponView.playerShip = GameObject.FindObjectOfType<Ship>();
        }

        // All of these must hold: the player ship exists and is active, no beam is running, and
        // the base ship is enabled.
        if (emperorWeaponView.playerShip &&
            emperorWeaponView.playerShip.gameObject.activeSelf &&
            !damaged && emperorWeaponView.baseShip.enabled)
        {
            damaged = true;

            Effect effect = new Effect(emperorWeaponView.beamEffect);
            effect.StartEffect(this.transform.position, this.transform);
            var checkRoutine = StartCoroutine(CheckForDamage());
            effect.effect.GetComponentInChildren<FTME02_LineRender>().SetLine(this.transform, emperorWeaponView.playerShip.transform);

            Combat.PlayerDeathSignal.AddListener(EndDamage);

            // This handler undoes everything the call set up (flag, death listener, polling
            // coroutine and effect), then replaces stopShoot with an empty action, so further
            // calls do nothing until the next beam.
            emperorWeaponView.stopShoot += () =>
            {
                damaged = false;
                Combat.PlayerDeathSignal.RemoveListener(EndDamage);
                StopCoroutine(checkRoutine);
                effect.StopEffect(false);

                emperorWeaponView.stopShoot = () =>
                {
                };
            };
        }
    }

    private IEnumerator CheckForDamage()
    {
        // Polls each frame; disabling the base ship ends the beam from here.
        while (true)
        {
            if (!emperorWeaponView.baseShip.enabled)
            {
                Debug.Log("Decrease soul time");
                emperorWeaponView.stopShoot();
                yield break;
            }

            yield return null;
        }
    }

    private void EndDamage()
    {
        emperorWeaponView.stopShoot();
    }

    public override EnemyProjectile Shoot(float damage)
    {
        // Rebuilt on each shot from the formation, leaving out enemies that carry EmperorView.
        noEmperorEnemy = new List<Enemy>();
        for (int i = 0; i < Combat.Manager.enemyFormationView.enemies.Count; i++)
        {
            if (Combat.Manager.enemyFormationView.enemies[i].GetComponent<EmperorView>() == null)
            {
                noEmperorEnemy.Add(Combat.Manager.enemyFormationView.enemies[i]);
            }
        }

        // With more than two candidates, two random picks are made, which may mark the same enemy
        // twice; with two or one, each is marked once; with none, nothing happens.
        if (noEmperorEnemy.Count > 2)
        {
            int randomEnemyIndex = Random.Range(0, noEmperorEnemy.Count);
            SetCrystal(noEmperorEnemy[randomEnemyIndex]);
            randomEnemyIndex = Random.Range(0, noEmperorEnemy.Count);
            SetCrystal(noEmperorEnemy[randomEnemyIndex]);
        }
        else if (noEmperorEnemy.Count == 2)
        {
            SetCrystal(noEmperorEnemy[0]);
            SetCrystal(noEmperorEnemy[1]);
        }
        else if (noEmperorEnemy.Count == 1)
        {
            SetCrystal(noEmperorEnemy[0]);
        }

        // Returns no projectile; the crystals are the only result.
        return null;
    }

    private void SetCrystal(Enemy enemy)
    {
        Effect effect = new Effect(emperorWeaponView.buffEffect);
        var outEffect = effect.StartEffect(enemy.transform.position, 2, enemy.transform);
        // Tints the effect's first child, and that child's first child, with the base ship color
        // before the enemy takes the crystal.
        NewSetColorCommand.SetColorHSV(emperorWeaponView.baseShip.shipColor, outEffect.transform.GetChild(0), 1f);
        NewSetColorCommand.SetColorHSV(emperorWeaponView.baseShip.shipColor, outEffect.transform.GetChild(0).GetChild(0), 1f);

        enemy.setNewCrystal(emperorWeaponView.baseShip.shipColor);
    }

    private void OnNewColor(EnemyColor color)
    {
        emperorWeaponView.buffEffect = Combat.Manager._settings.effectManager.manager
             .GetEffectByName($"EmperorBuff_{EnemyColor.blue}", EffectManager.EffectHolder.Enemy);
    }

    protected override IEnumerator Fire()
    {
        if (emperorWeaponView.Anim)
        {
            yield return emperorWeaponView.StartCoroutine(FireAnimation(0.4f));
        }

        // Shoot does not read its argument, so the 0 has no effect.
        Shoot(0);

        yield return null;
    }
}
