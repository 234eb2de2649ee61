/// <summary>
/// Pool commands that pass a PoolObjectVO to the shared PoolManager: one builds a pool of
/// objectsCount copies under parent, and the other also takes one object out.
/// </summary>
public class CreateObjectInPoolCommand
{
    public void Execute(PoolObjectVO poolObjectVo)
    {
        Common.PoolManager.CreatePool(poolObjectVo.gameObject, poolObjectVo.objectsCount,  poolObjectVo.parent);
    }
}

public class ReuseObjectInPoolCommand
{
    public void Execute(PoolObjectVO poolObjectVo)
    {
        // Creates the pool first, then writes the reused object back into newGameObject for the
        // caller to read.
        Common.CreateObjectInPoolSignal.Dispatch(poolObjectVo);
        poolObjectVo.newGameObject = Common.PoolManager.GetReuseObject(poolObjectVo.gameObject, poolObjectVo.position, poolObjectVo.rotation, poolObjectVo.parent);
    }
}
