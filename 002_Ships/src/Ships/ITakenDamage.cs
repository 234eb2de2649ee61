namespace Ships
{
	/// <summary>
	/// Интерфейс для класса, котоывй применяется при уроне
	/// </summary>
    public interface ITakenDamage
    {
        /// <summary>
        /// Check IsInit before calling Decrease, so an object that is not ready is skipped.
        /// </summary>
        bool IsInit { get; }
        /// <summary>
        /// Returns the damage that remains after reduction, so handlers can be chained by passing
        /// the result of one into the next.
        /// </summary>
        float Decrease(float damage);
    }
}
