/*
 * Weather condition whose effects all start when the combat-end start signal fires: every enemy
 * present then has its movement speed multiplied by zero, and enemies spawned afterwards get the
 * same through CreateEnemySignal. The player ship loses one point from each of its six primary
 * stats, and a player-side effect is played. Both the speed and stat coroutines first wait for the
 * target's role system to be created before adding their modifiers.
 */
using System.Collections;
using Ships;
using UnityEngine;

public class GravitationalPull : WeatherCondition
{
    public override void Activate()
    {
        base.Activate();
        Combat.EndCombatStartSignal.AddListener(() =>
        {
            foreach (var en in Combat.Manager.enemyFormationView.enemies)
            {
                // Runs on the enemy's own MonoBehaviour, so Unity stops this coroutine if that
                // enemy is disabled or destroyed first.
                en.StartCoroutine(RemoveSpeed(en));
            }
            
            Combat.CreateEnemySignal.AddListener(CreateEnemy);
            
            Combat.mono.StartCoroutine(RemoveStat());

            Effect effect = new Effect(Combat.Manager._settings.effectManager.manager.GetEffectByName("GravitationalPull", EffectManager.EffectHolder.Player));
            effect.StartEffect(Vector3.zero, 0, null);
        });
    }

    private void CreateEnemy(PoolEnemyVO obj)
    {
        // newGameObject is the spawned enemy instance; this one runs on Combat.mono instead.
        Combat.mono.StartCoroutine(RemoveSpeed(obj.newGameObject.GetComponent<Enemy>()));
    }

    private IEnumerator RemoveStat()
    {
        var roleInstance = FindObjectOfType<Ship>().GetComponent<RoleSystem.RoleSystemInstance>();
        
        yield return new WaitWhile(() => !roleInstance.isCreateRoleSystem);
        
        // One changer object with -1 is shared by all six primary stats.
        var changer = new RoleSystem.StatChanger(-1);
        roleInstance.ShipStats[RoleSystem.RoleSystemInstance.PrimaryStats.Pride.ToString()].AddChanger(changer);
        roleInstance.ShipStats[RoleSystem.RoleSystemInstance.PrimaryStats.Ardor.ToString()].AddChanger(changer);
        roleInstance.ShipStats[RoleSystem.RoleSystemInstance.PrimaryStats.Poise.ToString()].AddChanger(changer);
        roleInstance.ShipStats[RoleSystem.RoleSystemInstance.PrimaryStats.Acumen.ToString()].AddChanger(changer);
        roleInstance.ShipStats[RoleSystem.RoleSystemInstance.PrimaryStats.Splendor.ToString()].AddChanger(changer);
        roleInstance.ShipStats[RoleSystem.RoleSystemInstance.PrimaryStats.Transcendence.ToString()].AddChanger(changer);
    }
    
    private IEnumerator RemoveSpeed(Enemy enemy)
    {
        yield return new WaitWhile(() => !enemy.isCreateRoleSystem);

        EnemyMovement movement = null;
        // Polls once per frame until an EnemyMovement component exists; Unity's bool conversion
        // also treats a destroyed component as missing.
        do
        {
            movement = enemy.GetComponent<EnemyMovement>();
            if (movement == false) yield return null;
        } while (movement == false);

        // A multiply factor of 0 turns any speed into 0, for example 3 × 0 = 0.
        EnemyMovement.ISpeedModifier changer = new EnemyMovement.MultiplySpeedModifier(0);
        movement.AddSpeedModifier(changer);
    }
}
