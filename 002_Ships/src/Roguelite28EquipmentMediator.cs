/*
 * Adds 75 to each hit on a blue enemy. On activation it subscribes Damage to the TakeDamageSignal
 * of each enemy already in the formation, then to each enemy announced later through
 * CreateEnemySignal. Damage changes the TakeDamageVO it is handed rather than dealing damage
 * itself.
 */
using Ships;

public class Roguelite28EquipmentMediator : Mediator
{
    private TwentyEight view;

    private void Start()
    {
        SetComponent(
            ref view
        );
        view.ActivateSignal.AddListener(OnActivate);
        view.isSetUp = true;
    }

    private void OnCreateEnemy(PoolEnemyVO obj)
    {
        var enemy = obj.newGameObject.GetComponent<Enemy>();
        enemy.TakeDamageSignal.AddListener(Damage);
    }

    private void Damage(TakeDamageVO takeDamageVO)
    {
        // Colour is read at each hit, so an enemy that turns blue later gets the bonus from then
        // on.
        if (takeDamageVO.taker.GetComponent<Enemy>().shipColor == EnemyColor.blue)
        {
            // A 100-damage hit on a blue enemy becomes 175.
            takeDamageVO.damage += 75f;
        }
    }

    private void OnActivate()
    {
        foreach (var enemy in Combat.Manager.enemyFormationView.enemies)
        {
            enemy.TakeDamageSignal.AddListener(Damage);
        }
        // Enemies created after activation get the damage listener through this signal; the loop
        // covers those already present.
        Combat.CreateEnemySignal.AddListener(OnCreateEnemy);
    }
}
