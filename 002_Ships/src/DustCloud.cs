/*
 * When combat starts, takes one DustCloud projectile from the object pool at the origin, creating
 * it first, and starts the matching permanent effect. The pooled object carries the trigger
 * scripts that change damage for enemies inside it.
 */
using UnityEngine;

public class DustCloud : WeatherCondition
{
    public override void Activate()
    {
        base.Activate();
        Combat.EndCombatStartSignal.AddListener(
            () =>
            {
                var temp = new PoolObjectVO(Resources.Load<GameObject>("Projectiles/DustCloud"), UnityEngine.Vector3.zero, UnityEngine.Quaternion.identity, 1);
                Common.CreateObjectInPoolSignal.Dispatch(temp);
                Common.ReuseObjectInPoolSignal.Dispatch(temp);
                var e = new Ships.PermanentEffect(Combat.Manager._settings.effectManager.manager.GetEffectByName("DustCloud", Ships.EffectManager.EffectHolder.Player));
                e.StartEffect(UnityEngine.Vector3.zero,null);
            });
    }
}
