/*
 * When a knave's DestroySignal fires while it is active, waits one second and, if it can still
 * special-fire, plays the SpawnEnemy effect and requests one random drone at its spot through
 * Combat.CreateEnemySignal.
 */
using System.Collections;
using UnityEngine;

public class BaseKnaveMediator : BaseEnemyMediator
{
    protected KnaveView knaveView;

    protected virtual void RegisterEnemy()
    {
        base.RegisterEnemy(knaveView);

        knaveView.DestroySignal.AddListener(OnSpawnEnemy);
        knaveView.effect = Combat.Manager._settings.effectManager.manager.GetEffectByName("SpawnEnemy", Ships.EffectManager.EffectHolder.Enemy);
    }

    public override void OnRemove()
    {
        base.OnRemove();
        knaveView.DestroySignal.RemoveListener(OnSpawnEnemy);
    }

    private void OnSpawnEnemy()
    {
        if (view.gameObject.activeSelf)
        {
            // Run on GameManager so the coroutine keeps going after the knave's own object is
            // disabled or destroyed.
            GameManager.instance.StartCoroutine(SpawnEnemy());
        }
    }

    private IEnumerator SpawnEnemy()
    {
        yield return new WaitForSeconds(1f);
        // Bitwise test: passes only when the CanSpecialFire flag is set in the returned modes.
        if ((knaveView.CanFire() & Ships.Enemy.FireModes.CanSpecialFire) == Ships.Enemy.FireModes.CanSpecialFire)
        {
            if (knaveView.effect != null)
            {
                var visualEffect = new Ships.Effect(knaveView.effect);
                visualEffect.StartEffect(knaveView.transform.position, 0f);
            }
            // The int overload of Random.Range excludes its maximum, so with 3 drones the index is
            // 0, 1 or 2.
            int index = Random.Range(0, knaveView.drones.enemies.Count);

            // drones.enemies needs at least one entry; position and rotation come from this
            // object's transform, read after the wait.
            PoolEnemyVO vo = new PoolEnemyVO(
            knaveView.drones.enemies[index], transform.position, transform.rotation, 0, en =>
            {
                return;
            }, null, null, null, null);
            Combat.CreateEnemySignal.Dispatch(vo);
        }
    }
}
