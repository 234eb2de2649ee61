/*
 * Takes a projectile from the pool and stores its Projectile component on the VO.
 */
using UnityEngine;
using Weapons;
public class CreateProjectileCommand
{
    public void Execute(PoolProjectileVo vo)
    {
        Common.ReuseObjectInPoolSignal.Dispatch(vo);
        vo.newProjectile = vo.newGameObject.GetComponent<Projectile>();
    }
}
