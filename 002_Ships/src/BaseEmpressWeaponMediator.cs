/*
 * The empress enemy's weapon spawns enemies instead of projectiles. Register takes the drone list
 * and the SpawnEnemy effect from settings, then spawns two drones at offsets (1.5, -1.5) and
 * (-1.5, -1.5). Each Shoot spawns one random drone at a random x in that range and returns no
 * projectile. Fire waits for a 0.4 s animation when present, then calls Shoot, whose damage
 * argument goes unused.
 */
using System.Collections;
using Settings;
using UnityEngine;

public class BaseEmpressWeaponMediator: BaseWeaponMediator
{
    protected EmpressWeaponView empressWeaponView;

    public virtual void registerWeapon()
    {
        base.registerWeapon(empressWeaponView);
    }

    protected override void Register()
    {
        base.Register();
        empressWeaponView._settings = view._settings as DroneSettings.EmpressSettings;

        empressWeaponView.drones = empressWeaponView._settings.drones;
        empressWeaponView.effect = Combat.Manager._settings.effectManager.manager.GetEffectByName("SpawnEnemy", Ships.EffectManager.EffectHolder.Enemy);
        // The integer Random.Range excludes its upper bound, so id is a valid index while the
        // enemies list is non-empty.
        var id = Random.Range(0, empressWeaponView.drones.enemies.Count);
        CreateEnemy(1.5f, -1.5f, id);
        id = Random.Range(0, empressWeaponView.drones.enemies.Count);
        CreateEnemy(-1.5f, -1.5f, id);
    }

    public override Weapons.EnemyProjectile Shoot(float damage)
    {
        var id = Random.Range(0, empressWeaponView.drones.enemies.Count);
        var x = Random.Range(-1.5f, 1.5f);
        CreateEnemy(x, -1.5f, id); 
        return null;
    }

    /// <summary>
    /// The third parameter is used as an index into drones.enemies.
    /// </summary>
    private void CreateEnemy(float x, float y, int enemiesCount)
    {
        // The spawn effect plays at the same offset where the enemy appears.
        new Ships.Effect(empressWeaponView.effect).StartEffect(transform.position + new Vector3(x, y, 0), 0, null);
        var vo = new PoolEnemyVO(empressWeaponView.drones.enemies[enemiesCount],
                                 transform.position + new Vector3(x, y, 0),
                                 transform.rotation,
                                 0,
                                 (en) => { });
        Combat.CreateEnemySignal.Dispatch(vo);
    }

    protected override IEnumerator Fire()
    {
        if (empressWeaponView.Anim)
        {
            yield return empressWeaponView.StartCoroutine(FireAnimation(0.4f));
        }
        Shoot(0);
        yield return null;
    }
}
