/*
 * A buff tied to an enemy color that can be applied to and removed from an Enemy.
 */
using Ships;

public interface IIdentityBuff
{
    EnemyColor color { get; }
    void Apply(Enemy enemy);
    void Remove(Enemy enemy);
}
