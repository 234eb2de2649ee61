/*
 * On combat-end start, spawns one SoulVortex projectile from Resources at a random horizontal
 * screen position and world y of -5, through the pool's create and then reuse signals.
 */
using UnityEngine;

public class SoulVortex : WeatherCondition
{
    public override void Activate()
    {
        base.Activate();
        Combat.EndCombatStartSignal.AddListener(() =>
        {
            // The int overload excludes the maximum, giving 0 to width - 1.
            var x = UnityEngine.Random.Range(0, Screen.width);
            var vector = new Vector2(Camera.main.ScreenToWorldPoint(new Vector2(x, 0)).x, -5);
            var poolVo = new PoolObjectVO( Resources.Load<GameObject>("Projectiles/SoulVortex"), vector, Quaternion.identity);
            Common.CreateObjectInPoolSignal.Dispatch(poolVo);
            Common.ReuseObjectInPoolSignal.Dispatch(poolVo);
        });
    }
}
