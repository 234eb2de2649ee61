/*
 * Typed signal carrying a pooled-projectile value object; Combat binds CreateProjectileCommand to
 * it.
 */
using strange.extensions.signal.impl;

public class CreateProjectileSignal : Signal<PoolProjectileVo>
{
    
}
