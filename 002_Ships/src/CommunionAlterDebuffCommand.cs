/*
 * Applies a timed debuff to enemies hit by the Communion weapon. The damage-stat changers are
 * added once per ship, and a repeat hit restarts that ship's timer instead of stacking. The
 * dictionary holds each debuffed ship's timer coroutine; removing the entry marks the end of the
 * debuff.
 */
using RoleSystem;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Ships;


public class CommunionAlterDebuffCommand
{
    public Dictionary<Enemy, Coroutine> debuffedShips = new Dictionary<Enemy, Coroutine>();

    public void AddDebuff(Weapons.Communion view, Collider2D col)
    {
        // For a ship already in the map, the old timer is stopped and a fresh one is started. The
        // changers are not added again because the ship is still a key.
        if (debuffedShips.ContainsKey(col.gameObject.GetComponent<Enemy>()))
            Combat.Manager.enemyFormationView.ApplyAction(col.gameObject, (Enemy en) =>
                    {
                        en.StopCoroutine(debuffedShips[en]);
                        debuffedShips[en] = en.StartCoroutine(RemoveEffectFromShip(en, view.statChanger, view.armorStatChanger, view.alterDebuffTime));

                    });
        else
            Combat.Manager.enemyFormationView.ApplyAction(col.gameObject, (Enemy en) =>
            {
                // StartCoroutine runs the coroutine up to its first yield before Add stores it.
                // The ship is therefore not yet a key at that point, so the changers get added.
                debuffedShips.Add(en, en.StartCoroutine(RemoveEffectFromShip(en, view.statChanger, view.armorStatChanger, view.alterDebuffTime)));
                AddEffect(en, view.communionAlterDebuff);
                
            });
    }
    void AddEffect(Enemy enemy, GameObject communionAlterDebuff)
    {
        var effect = new Effect(communionAlterDebuff);

        enemy.AddEffectToShip<Enemy>(effect, (Enemy en) =>
        {
            // The effect's condition becomes true once the timer has removed the ship from the
            // map.
            return !debuffedShips.ContainsKey(en);
        }, enemy);
      
    }

    IEnumerator RemoveEffectFromShip(Enemy enemy, SimpleStatMultilier statChanger, SimpleStatMultilier armorStatChanger, float alterDebuffTime)
    {
        // Without a role system or any stats, the coroutine ends at once and touches no stat.
        if (enemy.roleSystem == null || enemy.roleSystem.ShipStats.Count == 0)
            yield break;
        Stat stat = enemy.roleSystem.ShipStats[RoleSystemInstance.CalculatedStats.Damage.ToString()];
        if(!debuffedShips.ContainsKey(enemy))
        { 
            stat.AddChanger(armorStatChanger);
            stat.AddChanger(statChanger);
        }
        yield return new WaitForSeconds(alterDebuffTime);

        stat.RemoveChanger(armorStatChanger);
        stat.RemoveChanger(statChanger);
        debuffedShips.Remove(enemy);
    }
}
