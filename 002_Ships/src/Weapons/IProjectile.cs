namespace Weapons
{
    /// <summary>
    /// Marks a projectile fired at the player.
    /// </summary>
    public interface IProjectile
    {
    }
}
