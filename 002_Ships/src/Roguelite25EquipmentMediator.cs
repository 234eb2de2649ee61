/*
 * On activation, adds StatChanger(2, false) to the ship's Transcendence stat and starts a
 * coroutine on each enemy in the formation. Each coroutine keeps an Equipment25Buff applied while
 * that enemy's colour is red or purple and swaps it as the colour changes. Equipment25Buff doubles
 * movement speed through a MultiplySpeedModifier of 2 and also applies the enemy's own
 * identityBuff; Remove undoes both.
 */
using System.Collections;
using RoleSystem;
using Ships;
using UnityEngine;

public class Roguelite25EquipmentMediator : Mediator
{
    private TwentyFive view;

    private void Start()
    {
        SetComponent(
            ref view
        );
        view.ActivateSignal.AddListener(OnActivate);
        view.isSetUp = true;
    }

    private void OnActivate()
    {
        var ship = GetComponent<RoleSystem.RoleSystemInstance>();
        IStatChanger changer = new StatChanger(2f, false);
        ship.ShipStats[RoleSystem.RoleSystemInstance.PrimaryStats.Transcendence.ToString()].AddChanger(changer);
        var enemyFormation = FindObjectOfType<EnemyFormationView>();
        enemyFormation.ApplyToAll(0, delegate(Enemy en)
        {
            // The coroutine runs on the enemy, so it stops when that enemy's behaviour is
            // destroyed or disabled, not with this mediator.
            en.StartCoroutine(ActionOnEnemyShip(en));
        });
    }

    private IEnumerator ActionOnEnemyShip(Enemy enemy)
    {
        var currentShipColor = enemy.shipColor;
        // An enemy that is neither red nor purple at activation is never watched, so a later
        // change to red or purple gives it no buff.
        if (currentShipColor != EnemyColor.red && currentShipColor != EnemyColor.purple)
        {
            yield break;
        }

        var equipment25Buff = new Equipment25Buff();
        equipment25Buff.Apply(enemy);
        while (true)
        {
            // Waits for any colour change. The old buff, if any, is removed first, and a new one is
            // applied only if the new colour is again red or purple.
            yield return new WaitWhile(() => enemy.shipColor == currentShipColor);
            equipment25Buff?.Remove(enemy);
            equipment25Buff = null;
            currentShipColor = enemy.shipColor;
            if (currentShipColor == EnemyColor.red || currentShipColor == EnemyColor.purple)
            {
                equipment25Buff = new Equipment25Buff();
                equipment25Buff.Apply(enemy);
            }
        }
    }

    /// <summary>
    /// Holds the exact modifier instance it added so Remove takes out that one; Apply must run
    /// before Remove, since enemyMovement is only set there.
    /// </summary>
    public class Equipment25Buff
    {
        private Ships.EnemyMovement.ISpeedModifier changer;
        private EnemyMovement enemyMovement;
        private bool shouldStopEffect = false;

        public void Apply(Enemy enemy)
        {
            enemyMovement = enemy.GetComponent<EnemyMovement>();
            changer = new EnemyMovement.MultiplySpeedModifier(2, null);
            enemyMovement.AddSpeedModifier(changer);
            enemy.identityBuff.Apply(enemy);
        }

        public void Remove(Enemy enemy)
        {
            enemyMovement.RemoveSpeedModifier(changer);
            enemy.identityBuff.Remove(enemy);
            shouldStopEffect = true;
        }
    }
}
